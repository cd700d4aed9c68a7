using Quanotia.Contracts.Batteries.PylonLV;
using System.CodeDom.Compiler;

namespace Quanotia.Bands.Batteries
{
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandModuleAlarmInfo : DataBackedBand
    {
        public BandModuleAlarmInfo() : base(BandForge.GetMetadataFor<BandModuleAlarmInfo>(), false)
        {
        }
        public BandModuleAlarmInfo(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandModuleAlarmInfo>())
        {
        }
        public BandModuleAlarmInfo(string encodedBytes) : 
            base(encodedBytes, BandForge.GetMetadataFor<BandModuleAlarmInfo>())
        {
        }
        public PylonInfoFlagState InfoFlag44 => (PylonInfoFlagState)GetU8(0);
        public byte CommandValue44 => GetU8(1);
        public byte NumberOfCells44 => GetU8(2);
        public PylonAlarmState Cell1VoltageStatus => (PylonAlarmState)GetU8(3);
        public PylonAlarmState Cell2VoltageStatus => (PylonAlarmState)GetU8(4);
        public PylonAlarmState Cell3VoltageStatus => (PylonAlarmState)GetU8(5);
        public PylonAlarmState Cell4VoltageStatus => (PylonAlarmState)GetU8(6);
        public PylonAlarmState Cell5VoltageStatus => (PylonAlarmState)GetU8(7);
        public PylonAlarmState Cell6VoltageStatus => (PylonAlarmState)GetU8(8);
        public PylonAlarmState Cell7VoltageStatus => (PylonAlarmState)GetU8(9);
        public PylonAlarmState Cell8VoltageStatus => (PylonAlarmState)GetU8(10);
        public PylonAlarmState Cell9VoltageStatus => (PylonAlarmState)GetU8(11);
        public PylonAlarmState Cell10VoltageStatus => (PylonAlarmState)GetU8(12);
        public PylonAlarmState Cell11VoltageStatus => (PylonAlarmState)GetU8(13);
        public PylonAlarmState Cell12VoltageStatus => (PylonAlarmState)GetU8(14);
        public PylonAlarmState Cell13VoltageStatus => (PylonAlarmState)GetU8(15);
        public PylonAlarmState Cell14VoltageStatus => (PylonAlarmState)GetU8(16);
        public PylonAlarmState Cell15VoltageStatus => (PylonAlarmState)GetU8(17);
        public PylonAlarmState? Cell16VoltageStatus => NumberOfCells44 != 16 ? (PylonAlarmState?)null : (PylonAlarmState)GetU8(18);
        public byte NumberOfTempSensors44 => GetU8(3 + NumberOfCells44);
        public PylonAlarmState? TempBMSBoardStatus => NumberOfTempSensors44 < 1 ? (PylonAlarmState?)null : (PylonAlarmState)GetU8(4 + NumberOfCells44);
        public PylonAlarmState? CellTempAvgGroup1Status => NumberOfTempSensors44 < 3 ? (PylonAlarmState?)null : (PylonAlarmState)GetU8(5 + NumberOfCells44);
        public PylonAlarmState? CellTempAvgGroup2Status => NumberOfTempSensors44 < 4 ? (PylonAlarmState?)null : (PylonAlarmState)GetU8(6 + NumberOfCells44);
        public PylonAlarmState? CellTempAvgGroup3Status => NumberOfTempSensors44 < 5 ? (PylonAlarmState?)null : (PylonAlarmState)GetU8(7 + NumberOfCells44);
        public PylonAlarmState? MOSFETTempStatus => NumberOfTempSensors44 < 2 ? (PylonAlarmState?)null : (PylonAlarmState)GetU8(3 + NumberOfTempSensors44 + NumberOfCells44);
        public PylonAlarmState? CellTempAvgGroup4Status => NumberOfTempSensors44 < 6 ? (PylonAlarmState?)null : (PylonAlarmState)GetU8(8 + NumberOfCells44);
        public PylonAlarmState ModuleChargeCurrentStatus => (PylonAlarmState)GetU8(4 + NumberOfTempSensors44 + NumberOfCells44);
        public PylonAlarmState ModuleVoltageStatus => (PylonAlarmState)GetU8(5 + NumberOfTempSensors44 + NumberOfCells44);
        public PylonAlarmState ModuleDischargeCurrentStatus => (PylonAlarmState)GetU8(6 + NumberOfTempSensors44 + NumberOfCells44);
        public Contracts.Batteries.PylonUS.PylonUSPackStatus1 Status1 => (Contracts.Batteries.PylonUS.PylonUSPackStatus1)GetU8(7 + NumberOfTempSensors44 + NumberOfCells44);
        public PylonPackStatus2 Status2 => (PylonPackStatus2)GetU8(8 + NumberOfTempSensors44 + NumberOfCells44);
        public Contracts.Batteries.PylonUS.PylonUSPackStatus3 Status3 => (Contracts.Batteries.PylonUS.PylonUSPackStatus3)GetU8(9 + NumberOfTempSensors44 + NumberOfCells44);
        public PylonPackStatus4 Status4 => (PylonPackStatus4)GetU8(10 + NumberOfTempSensors44 + NumberOfCells44);
        public PylonPackStatus5 Status5 => (PylonPackStatus5)GetU8(11 + NumberOfTempSensors44 + NumberOfCells44);
        public ushort? Status6 => GetU8(12 + NumberOfTempSensors44 + NumberOfCells44);
    }
}
