/*
 * Combines a Pylon link's baud rate and comm version with one manufacturer message, one system
 * parameter message, and lists of serial number, alarm, data and management info messages.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.Batteries.PylonLV
{
    public class PylonStatusDto
    {
        public PylonStatusDto(uint baudRate, byte commVersion, PylonManufacturerDto manufacturer, PylonSystemParameterDto systemParameter, IEnumerable<PylonSerialNumberDto> serialNumbers, IEnumerable<PylonAlarmsDto> alarms, IEnumerable<PylonDataDto> data, IEnumerable<PylonManagementInfoDto> mgtInfo)
        {
            BaudRate = baudRate;
            CommVersion = commVersion;
            Manufacturer = manufacturer;
            SystemParameter = systemParameter;
            // ToArray snapshots each sequence, so later changes by the caller do not show here;
            // unlike the Pylon DTO constructors there is no null fallback, so a null sequence
            // makes ToArray throw ArgumentNullException.
            SerialNumbers = serialNumbers.ToArray();
            Alarms = alarms.ToArray();
            Data = data.ToArray();
            MgtInfo = mgtInfo.ToArray();
        }

        public uint BaudRate { get; private set; }
        public byte CommVersion { get; private set; }
        public PylonManufacturerDto Manufacturer { get; private set; }
        public PylonSystemParameterDto SystemParameter { get; private set; }
        public IReadOnlyList<PylonSerialNumberDto> SerialNumbers { get; private set; }
        public IReadOnlyList<PylonAlarmsDto> Alarms { get; private set; }
        public IReadOnlyList<PylonDataDto> Data { get; private set; }
        public IReadOnlyList<PylonManagementInfoDto> MgtInfo { get; private set; }
    }
}
