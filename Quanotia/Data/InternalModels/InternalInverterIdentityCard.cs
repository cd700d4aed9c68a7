namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// The identity-card columns of a product; SoftwareVersion is already cleaned to dotted form.
    /// </summary>
    internal class InternalInverterIdentityCard
    {
        public string ModelName { get; set; }
        public string FirmwareVersion { get; set; }
        public string SoftwareVersion { get; set; }
        public string HardwareConfig { get; set; }
    }
}
