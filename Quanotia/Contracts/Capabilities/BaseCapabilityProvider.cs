/*
 * Returns a fixed set of capability flags given at construction; AsFlags is virtual so subclasses
 * can change the set, and SupportsUnityPowerFactor tests one bit of whatever AsFlags returns.
 */
namespace Quanotia.Contracts.Capabilities;

public class BaseCapabilityProvider : ICapabilityProvider
{
    private readonly CapabilityFlags initialCapabilityBitVector;

    public BaseCapabilityProvider(CapabilityFlags initialCapabilityBitVector)
    {
        this.initialCapabilityBitVector = initialCapabilityBitVector;
    }

    public virtual CapabilityFlags AsFlags()
    {
        return initialCapabilityBitVector;
    }

    public bool SupportsUnityPowerFactor() => (AsFlags() & CapabilityFlags.SupportsUnityPowerFactor) != 0;
}
