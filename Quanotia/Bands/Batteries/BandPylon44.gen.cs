namespace Quanotia.Bands.Batteries
{
    using System.CodeDom.Compiler;


	/// <summary>
	/// Represents the Pylon LV battery pack alarm bits to be used as a base class for all Pylon Band44_* revisions.
	/// </summary>
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon44 : DataBackedBand, Quanotia.Bands.Batteries.IBandPylon44Alarms
    {
        /// <summary><inheritdoc /></summary>
        public BandPylon44() : base(BandForge.GetMetadataFor<BandPylon44>(), false)
        {
        }

        /// <summary><inheritdoc /></summary>
        public BandPylon44(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon44>())
        {
        }

        /// <summary><inheritdoc /></summary>
        public BandPylon44(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon44>())
        {
        }

		/// <summary>
		/// Status of the pack.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonInfoFlagState Status => (Quanotia.Contracts.Batteries.PylonLV.PylonInfoFlagState)GetU8(offset: 0);

		/// <summary>
		/// Address of the pack (subtract 2 from this to find the zero-based pack index.)
		/// </summary>
		public byte PackIndexUnadjusted => GetU8(offset: 1);

		/// <summary>
		/// Cell count. Is equal to the index of the last available voltage field.
		/// </summary>
		public byte CellCount => GetU8(offset: 2);

		/// <summary>
		/// Cell 1 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus1 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 3);

		/// <summary>
		/// Cell 2 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus2 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 4);

		/// <summary>
		/// Cell 3 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus3 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 5);

		/// <summary>
		/// Cell 4 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus4 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 6);

		/// <summary>
		/// Cell 5 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus5 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 7);

		/// <summary>
		/// Cell 6 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus6 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 8);

		/// <summary>
		/// Cell 7 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus7 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 9);

		/// <summary>
		/// Cell 8 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus8 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 10);

		/// <summary>
		/// Cell 9 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus9 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 11);

		/// <summary>
		/// Cell 10 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus10 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 12);

		/// <summary>
		/// Cell 11 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus11 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 13);

		/// <summary>
		/// Cell 12 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus12 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 14);

		/// <summary>
		/// Cell 13 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus13 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 15);

		/// <summary>
		/// Cell 14 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus14 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 16);

		/// <summary>
		/// Cell 15 voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState CellVoltageStatus15 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 17);

		/// <summary>
		/// Temperature sensors count
		/// </summary>
		public byte TempSensorCount => GetU8(offset: 18);

		/// <summary>
		/// Temperature sensor #1 alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState TempSensorStatus1 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 19);

		/// <summary>
		/// Temperature sensor #2 alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState TempSensorStatus2 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 20);

		/// <summary>
		/// Temperature sensor #3 alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState TempSensorStatus3 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 21);

		/// <summary>
		/// Temperature sensor #4 alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState TempSensorStatus4 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 22);

		/// <summary>
		/// Temperature sensor #5 alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState TempSensorStatus5 => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 23);

		/// <summary>
		/// Charge current alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState ChargeCurrentStatus => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 24);

		/// <summary>
		/// Total pack voltage alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState PackVoltageStatus => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 25);

		/// <summary>
		/// Discharge current alarm status.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState DischargeCurrentStatus => (Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState)GetU8(offset: 26);

		/// <summary>
		/// Battery status #1.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus1 Status1 => (Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus1)GetU8(offset: 27);

		/// <summary>
		/// Battery status #2.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus2 Status2 => (Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus2)GetU8(offset: 28);

		/// <summary>
		/// Battery status #3.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus3 Status3 => (Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus3)GetU8(offset: 29);

		/// <summary>
		/// Battery status #4.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus4 Status4 => (Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus4)GetU8(offset: 30);

		/// <summary>
		/// Battery status #5.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus5 Status5 => (Quanotia.Contracts.Batteries.PylonLV.PylonPackStatus5)GetU8(offset: 31);

        /// <summary>
        /// Zero-based pack index
        /// </summary>
        public virtual int PackIndex => PackIndexUnadjusted - 2;

        /// <summary>
        /// Array of all cell voltage statuses in the bank
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState[] CellVoltageStatuses => new [] { CellVoltageStatus1, CellVoltageStatus2, CellVoltageStatus3, CellVoltageStatus4, CellVoltageStatus5, CellVoltageStatus6, CellVoltageStatus7, CellVoltageStatus8, CellVoltageStatus9, CellVoltageStatus10, CellVoltageStatus11, CellVoltageStatus12, CellVoltageStatus13, CellVoltageStatus14, CellVoltageStatus15  };

        /// <summary>
        /// Array of all temperature sensor statuses in the bank
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual Quanotia.Contracts.Batteries.PylonLV.PylonAlarmState[] TempSensorStatuses => new [] { TempSensorStatus1, TempSensorStatus2, TempSensorStatus3, TempSensorStatus4, TempSensorStatus5 };

    }
}
