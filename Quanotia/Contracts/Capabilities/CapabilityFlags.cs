using System;

namespace Quanotia.Contracts.Capabilities
{
    /// <summary>
    /// Various capabilities of the device.    This is DIFFERENT than the concept of "features". Please refer to the site: ../../Adapt.CodingGuidelines/IoTDevices/Capabilities-Features.md
    /// </summary>
    [Flags]
    public enum CapabilityFlags : ulong
    {
        /// <summary>
        /// This product supports unity power factor 
        /// </summary>
        SupportsUnityPowerFactor = 0x0001,
    }

    /// <summary>
    /// AsFlags should agree with the individual Supports methods, with a bit set exactly when the
    /// matching method returns true.
    /// </summary>
    public interface ICapabilityProvider
    {
        bool SupportsUnityPowerFactor();
        CapabilityFlags AsFlags();
    }
}
