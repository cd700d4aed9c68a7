namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Model name and firmware from the latest status, with the raw desired and reported settings.
    /// </summary>
    internal class InternalModelInfo
    {
        public string ModelName { get; set; }
        public string FirmwareVersion { get; set; }
        public string Desired { get; set; }
        public string Reported { get; set; }
    }
}
