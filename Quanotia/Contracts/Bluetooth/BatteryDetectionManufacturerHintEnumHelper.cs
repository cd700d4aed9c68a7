/*
 * Extension methods translate in both directions between the device-settings Manufacturer enum and
 * the battery-detection hint enum, each by a switch on its input.
 */
namespace Quanotia.Contracts.Bluetooth
{
    public static class BatteryDetectionManufacturerHintEnumHelper
    {
        public static BatteryDetectionManufacturerHintEnum ToHint(this Quanotia.Contracts.DeviceSettings.Manufacturer manufacturer)
        {
            switch(manufacturer)
            {
                case DeviceSettings.Manufacturer.Pylon:
                    return BatteryDetectionManufacturerHintEnum.Pylontech;
                // Only Pylon has a matching hint, so every other manufacturer becomes None, and
                // converting that back with ToManufacturer yields Manufacturer.None rather than
                // the original value.
                default:
                    return BatteryDetectionManufacturerHintEnum.None;
            }
        }
        public static DeviceSettings.Manufacturer ToManufacturer(this BatteryDetectionManufacturerHintEnum hint)
        {
            switch(hint)
            {
                case BatteryDetectionManufacturerHintEnum.Pylontech:
                    return DeviceSettings.Manufacturer.Pylon;
                // Any hint other than Pylontech, including None, maps to Manufacturer.None.
                default:
                    return DeviceSettings.Manufacturer.None;
            }
        }
    }
    
}
