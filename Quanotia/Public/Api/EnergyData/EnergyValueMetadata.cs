/*
 * Immutable wrapper for one Measured flag, stored per value name in the metadata dictionaries.
 */
namespace Quanotia.Public.Api.EnergyData
{
    public class EnergyValueMetadata
    {
        public EnergyValueMetadata(bool measured)
        {
            Measured = measured;
        }

        public bool Measured { get; }
    }
}
