namespace Quanotia.Data.Models
{
    /// <summary>
    /// Wrapper around Quanotia.Contracts.BatteryInverterInformation, transforming into a DTO that has JSON-friendly types.
    /// </summary>
    public class BatteryInverterInformationDto
    {
        /// <summary>
        /// Product serial number (e.g. SS2014I6563)
        /// </summary>
        public string ProductSerialNumber { get; set; }
        /// <summary>
        /// Battery Capacity (e.g. 13200)
        /// </summary>
        public string BatteryCapacity { get; set; }   
        /// <summary>
        /// Inverter Model Type (e.g. 6k-si-l-sp3)
        /// </summary>
        public string InverterModel { get; set; }
        /// <summary>
        /// PV Capacity (e.g. 4800)
        /// </summary>
        public string PvCapacity { get; set; }
        /// <summary>
        /// Inverter Display Name (e.g. SI Inverter, SIL Inverter, X1 Inverter, X2 Inverter)
        /// </summary>
        public string DisplayModelName { get; set; }
    }
}
