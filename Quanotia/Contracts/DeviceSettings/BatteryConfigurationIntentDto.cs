/*
 * Holds a battery manufacturer and model as two read-only strings, stored exactly as passed to the
 * constructor without any checks.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    public class BatteryConfigurationIntentDto
    {
        public BatteryConfigurationIntentDto(string manufacturer, string model)
        {
            this.Manufacturer = manufacturer;
            this.Model = model;
        }

        public string Manufacturer { get; }

        public string Model { get; }
    }
}
