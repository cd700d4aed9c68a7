/*
 * Bit-flag ushort status: DRM0 to DRM8 occupy bits 0–8 and DredConnect bit 15, leaving bits 9–14
 * unnamed.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum DRMStatus: ushort
    {
        None       = 0,
        DRM0       = 1,
        DRM1       = 1 << 1,
        DRM2       = 1 << 2,
        DRM3       = 1 << 3,
        DRM4       = 1 << 4,
        DRM5       = 1 << 5,
        DRM6       = 1 << 6,
        DRM7       = 1 << 7,
        DRM8       = 1 << 8,

        DredConnect = 1 << 15
    }
}
