namespace Quanotia.Bands.Batteries
{
    using System.CodeDom.Compiler;


	/// <summary>
	/// Represents the Pylon LV battery pack-specific bits to be used as a base class for all Pylon Band42_nnnn revisions (these contain the data bits only to make Pack from bytes; all others are aliases to these properties and contain the mapping for the older bits to these bits only).
	/// </summary>
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylon42_2000 : DataBackedBand, Quanotia.Bands.Batteries.IBandPylon42
    {
        /// <summary><inheritdoc /></summary>
        public BandPylon42_2000() : base(BandForge.GetMetadataFor<BandPylon42_2000>(), false)
        {
        }

        /// <summary><inheritdoc /></summary>
        public BandPylon42_2000(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylon42_2000>())
        {
        }

        /// <summary><inheritdoc /></summary>
        public BandPylon42_2000(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylon42_2000>())
        {
        }

		/// <summary>
		/// Status of the pack.
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonInfoFlagState Status => (Quanotia.Contracts.Batteries.PylonLV.PylonInfoFlagState)GetU8(offset: 0);

		/// <summary>
		/// Address of the pack (subtract 2 from this to find actual pack index. Pack 0 is 2, etc.)
		/// </summary>
		public byte PackIndexUnadjusted => GetU8(offset: 1);

		/// <summary>
		/// Cell count. Is equal to the index of the last available voltage field.
		/// </summary>
		public byte CellCount => GetU8(offset: 2);

		/// <summary>
		/// Cell voltage (cell 1).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage1 => GetU16<Quanotia.Units.Volt>(offset: 3, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 2).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage2 => GetU16<Quanotia.Units.Volt>(offset: 5, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 3).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage3 => GetU16<Quanotia.Units.Volt>(offset: 7, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 4).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage4 => GetU16<Quanotia.Units.Volt>(offset: 9, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 5).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage5 => GetU16<Quanotia.Units.Volt>(offset: 11, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 6).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage6 => GetU16<Quanotia.Units.Volt>(offset: 13, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 7).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage7 => GetU16<Quanotia.Units.Volt>(offset: 15, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 8).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage8 => GetU16<Quanotia.Units.Volt>(offset: 17, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 9).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage9 => GetU16<Quanotia.Units.Volt>(offset: 19, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 10).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage10 => GetU16<Quanotia.Units.Volt>(offset: 21, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 11).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage11 => GetU16<Quanotia.Units.Volt>(offset: 23, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 12).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage12 => GetU16<Quanotia.Units.Volt>(offset: 25, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 13).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage13 => GetU16<Quanotia.Units.Volt>(offset: 27, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 14).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage14 => GetU16<Quanotia.Units.Volt>(offset: 29, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Cell voltage (cell 15).
		/// </summary>
		public Quanotia.Units.Volt CellVoltage15 => GetU16<Quanotia.Units.Volt>(offset: 31, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Number of temperature sensors
		/// </summary>
		public byte TempCount => GetU8(offset: 33);

		/// <summary>
		/// Value of temperature sensor #1
		/// </summary>
		public Quanotia.Units.Kelvin TempReading1 => GetU16<Quanotia.Units.Kelvin>(offset: 34, factor: Quanotia.Units.Kelvin.Deci);

		/// <summary>
		/// Value of temperature sensor #2
		/// </summary>
		public Quanotia.Units.Kelvin TempReading2 => GetU16<Quanotia.Units.Kelvin>(offset: 36, factor: Quanotia.Units.Kelvin.Deci);

		/// <summary>
		/// Value of temperature sensor #3
		/// </summary>
		public Quanotia.Units.Kelvin TempReading3 => GetU16<Quanotia.Units.Kelvin>(offset: 38, factor: Quanotia.Units.Kelvin.Deci);

		/// <summary>
		/// Value of temperature sensor #4
		/// </summary>
		public Quanotia.Units.Kelvin TempReading4 => GetU16<Quanotia.Units.Kelvin>(offset: 40, factor: Quanotia.Units.Kelvin.Deci);

		/// <summary>
		/// Value of temperature sensor #5
		/// </summary>
		public Quanotia.Units.Kelvin TempReading5 => GetU16<Quanotia.Units.Kelvin>(offset: 42, factor: Quanotia.Units.Kelvin.Deci);

		/// <summary>
		/// Current of the whole pack
		/// </summary>
		public Quanotia.Units.Ampere PackCurrent => GetS16<Quanotia.Units.Ampere>(offset: 44, factor: Quanotia.Units.Ampere.Deci);

		/// <summary>
		/// Voltage of the whole pack
		/// </summary>
		public Quanotia.Units.Volt PackVoltage => GetU16<Quanotia.Units.Volt>(offset: 46, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Remaining Ampere-hours
		/// </summary>
		public Quanotia.Units.Capacity PackRemains => GetU16<Quanotia.Units.Capacity>(offset: 48, factor: Quanotia.Units.Capacity.Milli);

		/// <summary>
		/// User-defined field (unknown significance)
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonUserDefined UserDefined => (Quanotia.Contracts.Batteries.PylonLV.PylonUserDefined)GetU8(offset: 50);

		/// <summary>
		/// Total Ampere-hours
		/// </summary>
		public Quanotia.Units.Capacity PackTotal => GetU16<Quanotia.Units.Capacity>(offset: 51, factor: Quanotia.Units.Capacity.Milli);

		/// <summary>
		/// Cycle number
		/// </summary>
		public ushort Cycle => GetU16(offset: 53);

        /// <summary>
        /// Zero-based pack index
        /// </summary>
        public virtual int PackIndex => PackIndexUnadjusted - 2;

        /// <summary>
        /// Array of all cell voltages in the bank
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual Quanotia.Units.Volt[] CellVoltages => new [] { CellVoltage1, CellVoltage2, CellVoltage3, CellVoltage4, CellVoltage5, CellVoltage6, CellVoltage7, CellVoltage8, CellVoltage9, CellVoltage10, CellVoltage11, CellVoltage12, CellVoltage13, CellVoltage14, CellVoltage15 };

        /// <summary>
        /// Array of all temperature readings in the bank
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual Quanotia.Units.Kelvin[] TempReadings => new [] { TempReading1, TempReading2, TempReading3, TempReading4, TempReading5 };

        /// <summary>
        /// Instantaneous power this battery is consuming or producing
        /// </summary>
        public virtual Quanotia.Units.Watt PackPower => this.PackCurrent * this.PackVoltage;

    }
}
