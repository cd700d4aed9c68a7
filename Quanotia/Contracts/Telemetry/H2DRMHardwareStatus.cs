/*
 * Nine flags, one per bit 0 to 8; DRM0 is bit 0, not the zero value None.
 */
using System;

namespace Quanotia.Contracts.Telemetry
{
    [Flags]
    public enum H2DRMHardwareStatus : int
    {
        None = 0, 
        DRM0 = 1 << 0, 
        DRM1 = 1 << 1, 
        DRM2 = 1 << 2, 
        DRM3 = 1 << 3, 
        DRM4 = 1 << 4, 
        DRM5 = 1 << 5, 
        DRM6 = 1 << 6, 
        DRM7 = 1 << 7, 
        DRM8 = 1 << 8 
    }
}
