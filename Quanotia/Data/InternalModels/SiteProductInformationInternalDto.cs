/*
 * Flattened site, product and inverter row that extends ExplicitSettingsModel, grouped under the
 * Site, Product and Inverter comments. It holds system status, network details, PV size and panel
 * data, device settings with version and intent, firmware and hardware names, and the inverter's
 * serial number, model, install date and battery charge.
 */
using System;

namespace Quanotia.Data.InternalModels
{
    internal class SiteProductInformationInternalDto: ExplicitSettingsModel
    {
        //Site
        public string SystemStatus { get; set; }
        
        //Product
        public string NetworkName { get; set; }
        public string SoftwareVersion { get; set; }
        /// <summary>
        /// Connection type and signal strength are nullable, so a row without them maps to null
        /// rather than zero.
        /// </summary>
        public Int32? NetworkConnectionType { get; set; }
        public Int32? NetworkSignalStrength { get; set; }        
        public decimal TotalPvSizekW { get; set; }
        public string SolarPanelManufacturer { get; set; }
        public string SolarPanelType { get; set; }
        public string MaintainingInstallerId { get; set; }
        public string DesiredDeviceSettings { get; set; }
        public long? DesiredVersion { get; set; }
        public string ReportedDeviceSettings { get; set; }
        public string DeviceSettingsIntent { get; set; }
        public DateTime? ReportedLastUpdated { get; set; }
        public string ElectricalConfiguration { get; set; }
        public string InverterFirmwareVersion { get; set; }
        public string HardwareConfigurationName { get; set; }
        
        //Inverter
        public string InverterSerialNumber { get; set; }        
        public string InverterModelName { get; set; }
        public DateTime InverterInstallDate { get; set; }
        public decimal InverterBatterySoc0To100 { get; set; }
    }
}
