namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// A product's identity columns with its raw desired, reported and intent settings.
    /// </summary>
    internal class InternalDeviceInfoAndSettings : ExplicitSettingsModel
    {
        public string QuanotiaProductSn { get; set; }
        public string ModelName { get; set; }
        public string FirmwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string HardwareConfig { get; set; }
        public string Desired { get; set; }
        public string Reported { get; set; }
        public string Intent { get; set; }
    }
}
