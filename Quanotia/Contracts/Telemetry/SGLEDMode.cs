/*
 * Flags for LED colour states; RedOn is zero, so HasFlag(RedOn) is always true.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum SGLEDMode : uint
    {
        RedOn = 0x00000000,
        RedFlash = 0x00000002,
        GreenOn = 0x00000004,
        GreenFlash = 0x00000008,
        BlueOn = 0x00000010,
        BlueFlash = 0x00000020
    }
}
