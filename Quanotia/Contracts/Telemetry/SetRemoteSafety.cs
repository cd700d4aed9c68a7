/*
 * Marked Obsolete, so each use draws a build warning; zero disables, codes 1 to 3 pick settings.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Obsolete("This does not seem to be used anywhere, remove if truely unused")]
    public enum SetRemoteSafety : ushort
    {
        Disable = 0x0000,
        _81_sup_s2_1s_and_4s = 0x0001,
        _81_sup_s2__0_1s = 0x0002,
        _81_sup_s1 = 0x0003

    }
}
