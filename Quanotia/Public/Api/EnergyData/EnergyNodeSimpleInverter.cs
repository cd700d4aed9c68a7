/*
 * Leaf inverter node: the serial number is also used as Id, Type is the literal "Inverter", and
 * Nodes is null.
 */
namespace Quanotia.Public.Api.EnergyData
{
    public class EnergyNodeSimpleInverter : EnergyNodeSimple
    {
        public EnergyNodeSimpleInverter(string serialNumber, string nmi) : base(serialNumber, "Inverter", nmi, null)
        {
            SerialNumber = serialNumber;
        }

        public string SerialNumber { get; }
    }
}
