namespace Quanotia.Bands.Batteries
{
    using System.CodeDom.Compiler;


	/// <summary>
	/// Represents the Pylon Rack Limits for Pylon LV stack batteries in USA. Use this when reading stack-level limits using zero-based index
	/// </summary>
    [GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandPylonUSStackLimits : DataBackedBand
    {
        /// <summary><inheritdoc /></summary>
        public BandPylonUSStackLimits() : base(BandForge.GetMetadataFor<BandPylonUSStackLimits>(), false)
        {
        }

        /// <summary><inheritdoc /></summary>
        public BandPylonUSStackLimits(byte[] bytes) : base(bytes, BandForge.GetMetadataFor<BandPylonUSStackLimits>())
        {
        }

        /// <summary><inheritdoc /></summary>
        public BandPylonUSStackLimits(string encodedBytes) : base(encodedBytes, BandForge.GetMetadataFor<BandPylonUSStackLimits>())
        {
        }

		/// <summary>
		/// Charge voltage limit for the pack.
		/// </summary>
		public Quanotia.Units.Volt StackChargeVoltageLimit => GetU16<Quanotia.Units.Volt>(offset: 0, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Discharge voltage limit for the pack.
		/// </summary>
		public Quanotia.Units.Volt StackDischargeVoltageLimit => GetU16<Quanotia.Units.Volt>(offset: 2, factor: Quanotia.Units.Volt.Milli);

		/// <summary>
		/// Charge current limit.
		/// </summary>
		public Quanotia.Units.Ampere StackChargeCurrentLimit => GetU16<Quanotia.Units.Ampere>(offset: 4, factor: Quanotia.Units.Ampere.Deci);

		/// <summary>
		/// Discharge current limit.
		/// </summary>
		public Quanotia.Units.Ampere StackDischargeCurrentLimit => GetS16<Quanotia.Units.Ampere>(offset: 6, factor: Quanotia.Units.Ampere.Deci);

		/// <summary>
		/// Stack Charge and Discharge Status (module level).
		/// </summary>
		public Quanotia.Contracts.Batteries.PylonLV.PylonChargeStatus StackChargeDischargeStatus => (Quanotia.Contracts.Batteries.PylonLV.PylonChargeStatus)GetU8(offset: 8);

    }
}
