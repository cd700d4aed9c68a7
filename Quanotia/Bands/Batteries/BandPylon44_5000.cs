using System.CodeDom.Compiler;
using Newtonsoft.Json;
using Quanotia.Contracts.Batteries.PylonLV;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon44_5000 : DataBackedBand, IBandPylon44Alarms, IBand, IBandPylonPackIndex
    {
        public BandPylon44_5000() : base(BandForge.GetMetadataFor<BandPylon44_5000>(), false)
        {
        }

        public BandPylon44_5000(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon44_5000>())
        {
        }

        public BandPylon44_5000(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon44_5000>())
        {
        }

        public PylonInfoFlagState Status
        {
            get { return (PylonInfoFlagState)GetU8(0); }
        }

        public byte PackIndexUnadjusted
        {
            get { return GetU8(1); }
        }

        public byte CellCount
        {
            get { return GetU8(2); }
        }

        public PylonAlarmState CellVoltageStatus1
        {
            get { return (PylonAlarmState)GetU8(3); }
        }

        public PylonAlarmState CellVoltageStatus2
        {
            get { return (PylonAlarmState)GetU8(4); }
        }

        public PylonAlarmState CellVoltageStatus3
        {
            get { return (PylonAlarmState)GetU8(5); }
        }

        public PylonAlarmState CellVoltageStatus4
        {
            get { return (PylonAlarmState)GetU8(6); }
        }

        public PylonAlarmState CellVoltageStatus5
        {
            get { return (PylonAlarmState)GetU8(7); }
        }

        public PylonAlarmState CellVoltageStatus6
        {
            get { return (PylonAlarmState)GetU8(8); }
        }

        public PylonAlarmState CellVoltageStatus7
        {
            get { return (PylonAlarmState)GetU8(9); }
        }

        public PylonAlarmState CellVoltageStatus8
        {
            get { return (PylonAlarmState)GetU8(10); }
        }

        public PylonAlarmState CellVoltageStatus9
        {
            get { return (PylonAlarmState)GetU8(11); }
        }

        public PylonAlarmState CellVoltageStatus10
        {
            get { return (PylonAlarmState)GetU8(12); }
        }

        public PylonAlarmState CellVoltageStatus11
        {
            get { return (PylonAlarmState)GetU8(13); }
        }

        public PylonAlarmState CellVoltageStatus12
        {
            get { return (PylonAlarmState)GetU8(14); }
        }

        public PylonAlarmState CellVoltageStatus13
        {
            get { return (PylonAlarmState)GetU8(15); }
        }

        public PylonAlarmState CellVoltageStatus14
        {
            get { return (PylonAlarmState)GetU8(16); }
        }

        public PylonAlarmState CellVoltageStatus15
        {
            get { return (PylonAlarmState)GetU8(17); }
        }

        public byte TempSensorCount
        {
            get { return GetU8(18); }
        }

        public PylonAlarmState TempSensorStatus1
        {
            get { return (PylonAlarmState)GetU8(19); }
        }

        public PylonAlarmState TempSensorStatus2
        {
            get { return (PylonAlarmState)GetU8(20); }
        }

        public PylonAlarmState TempSensorStatus3
        {
            get { return (PylonAlarmState)GetU8(21); }
        }

        public PylonAlarmState TempSensorStatus4
        {
            get { return (PylonAlarmState)GetU8(22); }
        }

        public PylonAlarmState TempSensorStatus5
        {
            get { return (PylonAlarmState)GetU8(23); }
        }

        public PylonAlarmState TempSensorStatus6
        {
            get { return (PylonAlarmState)GetU8(24); }
        }

        public PylonAlarmState ChargeCurrentStatus
        {
            get { return (PylonAlarmState)GetU8(25); }
        }

        public PylonAlarmState PackVoltageStatus
        {
            get { return (PylonAlarmState)GetU8(26); }
        }

        public PylonAlarmState DischargeCurrentStatus
        {
            get { return (PylonAlarmState)GetU8(27); }
        }

        public PylonPackStatus1 Status1
        {
            get { return (PylonPackStatus1)GetU8(28); }
        }

        public PylonPackStatus2 Status2
        {
            get { return (PylonPackStatus2)GetU8(29); }
        }

        public PylonPackStatus3 Status3
        {
            get { return (PylonPackStatus3)GetU8(30); }
        }

        public PylonPackStatus4 Status4
        {
            get { return (PylonPackStatus4)GetU8(31); }
        }

        public PylonPackStatus5 Status5
        {
            get { return (PylonPackStatus5)GetU8(32); }
        }

        public byte Reserved
        {
            get { return GetU8(33); }
        }

        public virtual int PackIndex
        {
            get { return PackIndexUnadjusted - 2; }
        }

        [JsonIgnore]
        public virtual PylonAlarmState[] CellVoltageStatuses
        {
            get
            {
                return new[]
                {
                    CellVoltageStatus1, CellVoltageStatus2, CellVoltageStatus3, CellVoltageStatus4, CellVoltageStatus5, CellVoltageStatus6, CellVoltageStatus7, CellVoltageStatus8, CellVoltageStatus9, CellVoltageStatus10, CellVoltageStatus11, CellVoltageStatus12, CellVoltageStatus13, CellVoltageStatus14, CellVoltageStatus15
                };
            }
        }
        [JsonIgnore]
        public virtual PylonAlarmState[] TempSensorStatuses
        {
            get
            {
                return new[]
                {TempSensorStatus1, TempSensorStatus2, TempSensorStatus3, TempSensorStatus4, TempSensorStatus5, TempSensorStatus6};
            }
        }
    }
}
