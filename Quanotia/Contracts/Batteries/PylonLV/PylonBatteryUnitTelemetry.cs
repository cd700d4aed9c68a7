/*
 * Groups one of each Pylon message DTO for a single battery unit, copying the six arguments into
 * properties with private setters, so only this class can change them. None is checked, so any may
 * be null, and unlike PylonStatusDto it holds single objects rather than lists.
 */
namespace Quanotia.Contracts.Batteries.PylonLV
{
    public class PylonBatteryUnitTelemetry
    {
        public PylonBatteryUnitTelemetry(PylonManufacturerDto manufacturer, PylonSystemParameterDto systemParameter, PylonSerialNumberDto serialNumber, PylonAlarmsDto alarms, PylonDataDto runningInfo, PylonManagementInfoDto managementInfo)
        {
            Manufacturer = manufacturer;
            SystemParameter = systemParameter;
            SerialNumber = serialNumber;
            Alarms = alarms;
            RunningInfo = runningInfo;
            ManagementInfo = managementInfo;
        }

        public PylonManufacturerDto Manufacturer { get; private set; }
        public PylonSystemParameterDto SystemParameter { get; private set; }
        public PylonSerialNumberDto SerialNumber { get; private set; }
        public PylonAlarmsDto Alarms { get; private set; }
        public PylonDataDto RunningInfo { get; private set; }
        public PylonManagementInfoDto ManagementInfo { get; private set; }
    }
}
