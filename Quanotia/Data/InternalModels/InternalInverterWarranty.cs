namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Warranty flag of a product and the serial its open installation replaces, if any.
    /// </summary>
    internal class InternalInverterWarranty
    {
        public bool IsInWarranty { get; set; }
        public string SerialNumber { get; set; }
        public string ReplacementForSerialNumber { get; set; }
    }
}
