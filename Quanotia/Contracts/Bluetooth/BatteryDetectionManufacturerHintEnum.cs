/*
 * Battery manufacturer hint for battery detection; None is value 0 and therefore the default.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public enum BatteryDetectionManufacturerHintEnum
    {
        None,
        Pylontech,
        LG,
        Quanotia
    }
}
