/*
 * Flag set where only bit 0 is named; None is 0.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum BMSFlags
    {
        None = 0,
        UsingPlateRating = 0x0001
    }
}
