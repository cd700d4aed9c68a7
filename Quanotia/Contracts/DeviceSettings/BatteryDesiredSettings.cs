/*
 * Holds desired battery limits and overrides as nullable values, where null means "not set", and
 * round-trips them through Newtonsoft.Json. The full constructor also serves as the
 * deserialization constructor. The copy constructor and the Default property both build instances
 * through it. Equals and GetHashCode cover the same 22 properties, so two instances holding equal
 * values compare equal and hash alike. All properties have public setters, so changing one after
 * an instance has been used as a dictionary key or set member changes its hash.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings
{
	public sealed class BatteryDesiredSettings : System.IEquatable<BatteryDesiredSettings>
	{
		/// <summary>
		/// Copies all 22 values by passing them to the full constructor. Every property is a
		/// nullable value type, so the copy shares nothing with b and can be changed independently.
		/// A null b throws when its first property is read.
		/// </summary>
		public BatteryDesiredSettings(BatteryDesiredSettings b)
			: this(
				b.MaxChargeVoltage,
				b.MinDischargeVoltage,
				b.MaxChargeCurrent,
				b.MaxDischargeCurrent,
				b.MaxOffgridDischargeCurrent,
				b.MinSoCPercent,
				b.MinOffgridSoCPercent,
				b.ChargeVMaxOverride,
				b.ChargeIMaxOverride,
				b.DischargeVMinOverride,
				b.DischargeIMaxOverride,
				b.SoC0to1Override,
				b.WarningCodeOverride,
				b.AlarmCodeOverride,
				b.StatusOverride,
				b.HighSoCProtection0to1,
				b.HighSoCProtectionIA,
				b.IsLeadAcidSpecialOn,
				b.DisableLowVoltageChargeLimit,
				b.LowVoltageChargeLimitThresholdV,
				b.LowVoltageChargeLimitMultiplierC,
				b.MaxPerModuleChargeVoltage)
		{
		}

		/// <summary>
		/// Newtonsoft.Json calls this constructor when deserializing, because of the attribute. A
		/// value missing from the JSON reaches its parameter as null, which leaves that property
		/// unset.
		/// </summary>
		[JsonConstructor]
		public BatteryDesiredSettings(
			decimal? maxChargeVoltage,
			decimal? minDischargeVoltage,
			int? maxChargeCurrent,
			int? maxDischargeCurrent,
			int? maxOffgridDischargeCurrent,
			int? minSoCPercent,
			int? minOffgridSoCPercent,
			decimal? chargeVMaxOverride,
			decimal? chargeIMaxOverride,
			decimal? dischargeVMinOverride,
			decimal? dischargeIMaxOverride,
			decimal? soC0to1Override,
			ushort? warningCodeOverride,
			ushort? alarmCodeOverride,
			ushort? statusOverride,
			decimal? highSoCProtection0to1,
			decimal? highSoCProtectionIA,
			bool? isLeadAcidSpecialOn,
			bool? disableLowVoltageChargeLimit,
			decimal? lowVoltageChargeLimitThresholdV,
			decimal? lowVoltageChargeLimitMultiplierC,
			decimal? maxPerModuleChargeVoltage
			                                                                   )
		{
			// The assignments only copy values and do not check ranges, so out-of-range or
			// contradictory limits are stored as given.
			MaxChargeVoltage = maxChargeVoltage;
			MinDischargeVoltage = minDischargeVoltage;
			MaxChargeCurrent = maxChargeCurrent;
			MaxDischargeCurrent = maxDischargeCurrent;
			MaxOffgridDischargeCurrent = maxOffgridDischargeCurrent;
			MinSoCPercent = minSoCPercent;
			MinOffgridSoCPercent = minOffgridSoCPercent;
			ChargeVMaxOverride = chargeVMaxOverride;
			ChargeIMaxOverride = chargeIMaxOverride;
			DischargeVMinOverride = dischargeVMinOverride;
			DischargeIMaxOverride = dischargeIMaxOverride;
			SoC0to1Override = soC0to1Override;
			WarningCodeOverride = warningCodeOverride;
			AlarmCodeOverride = alarmCodeOverride;
			StatusOverride = statusOverride;
			HighSoCProtection0to1 = highSoCProtection0to1;
			HighSoCProtectionIA = highSoCProtectionIA;
			IsLeadAcidSpecialOn = isLeadAcidSpecialOn;
			DisableLowVoltageChargeLimit = disableLowVoltageChargeLimit;
			LowVoltageChargeLimitThresholdV = lowVoltageChargeLimitThresholdV;
			LowVoltageChargeLimitMultiplierC = lowVoltageChargeLimitMultiplierC;
			MaxPerModuleChargeVoltage = maxPerModuleChargeVoltage;
		}
		
		/// <summary>
		/// Sets only the first seven values and leaves the other 15 properties null. The result
		/// therefore equals the full constructor called with the same seven arguments and null for
		/// the rest, as Equals would confirm.
		/// </summary>
		public BatteryDesiredSettings(
			decimal? maxChargeVoltage,
			decimal? minDischargeVoltage,
			int? maxChargeCurrent,
			int? maxDischargeCurrent,
			int? maxOffgridDischargeCurrent,
			int? minSoCPercent,
			int? minOffgridSoCPercent
			                                                                   ) {
			MaxChargeVoltage = maxChargeVoltage;
			MinDischargeVoltage = minDischargeVoltage;
			MaxChargeCurrent = maxChargeCurrent;
			MaxDischargeCurrent = maxDischargeCurrent;
			MaxOffgridDischargeCurrent = maxOffgridDischargeCurrent;
			MinSoCPercent = minSoCPercent;
			MinOffgridSoCPercent = minOffgridSoCPercent;
		}

		/// <summary>
		/// These are the JSON keys for the first six properties; they are constants so the
		/// attributes below can refer to them. MinSoCPercent is written under
		/// "minStateOfChargePercent" rather than a name derived from the property itself.
		/// </summary>
		public const string MaxChargeVoltageName = "maxChargeVoltage";
		public const string MinDischargeVoltageName = "minDischargeVoltage";
		public const string MaxChargeCurrentName = "maxChargeCurrent";
		public const string MaxDischargeCurrentName = "maxDischargeCurrent";
		public const string MaxOffgridDischargeCurrentName = "maxOffgridDischargeCurrent";
		public const string MinSOCPercentName = "minStateOfChargePercent";

		/// <summary>
		/// Returns a new all-null instance on every read. Because the properties are settable, the
		/// fresh copy means that changing one result never alters what later callers of Default
		/// receive.
		/// </summary>
		public static BatteryDesiredSettings Default
		{
			get
			{
				return new BatteryDesiredSettings(
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null
					                                                   );
			}
		}

		[JsonProperty(MaxChargeVoltageName)]
		public decimal? MaxChargeVoltage { get; set; }

		[JsonProperty(MinDischargeVoltageName)]
		public decimal? MinDischargeVoltage { get; set; }

		[JsonProperty(MaxChargeCurrentName)]
		public int? MaxChargeCurrent { get; set; }

		[JsonProperty(MaxDischargeCurrentName)]
		public int? MaxDischargeCurrent { get; set; }

		[JsonProperty(MaxOffgridDischargeCurrentName)]
		public int? MaxOffgridDischargeCurrent { get; set; }

		/// <summary>
		/// The JSON key comes from MinSOCPercentName, so renaming the property does not change the
		/// serialized form.
		/// </summary>
		[JsonProperty(MinSOCPercentName)]
		public int? MinSoCPercent { get; set; }

		/// <summary>
		/// A bare JsonProperty takes its key from the member name, here "MinOffgridSoCPercent".
		/// Renaming this property, or any of the others marked this way, changes the JSON it reads
		/// and writes.
		/// </summary>
		[JsonProperty]
		public int? MinOffgridSoCPercent { get; set; }

		[JsonProperty]
		public decimal? ChargeVMaxOverride { get; set; }

		[JsonProperty]
		public decimal? ChargeIMaxOverride { get; set; }

		[JsonProperty]
		public decimal? DischargeVMinOverride { get; set; }

		[JsonProperty]
		public decimal? DischargeIMaxOverride { get; set; }

		[JsonProperty]
		public decimal? SoC0to1Override { get; set; }

		[JsonProperty]
		public ushort? WarningCodeOverride { get; set; }

		[JsonProperty]
		public ushort? AlarmCodeOverride { get; set; }

		[JsonProperty]
		public ushort? StatusOverride { get; set; }

		[JsonProperty]
		public decimal? HighSoCProtection0to1 { get; set; }

		[JsonProperty]
		public decimal? HighSoCProtectionIA { get; set; }

		[JsonProperty]
		public bool? IsLeadAcidSpecialOn { get; set; }

		[JsonProperty]
		public bool? DisableLowVoltageChargeLimit { get; set; }

		[JsonProperty]
		public decimal? LowVoltageChargeLimitThresholdV { get; set; }

		[JsonProperty]
		public decimal? LowVoltageChargeLimitMultiplierC { get; set; }

		[JsonProperty]
		public decimal? MaxPerModuleChargeVoltage { get; set; }

		/// <summary>
		/// The as cast turns a null or a non-matching type into null, which the typed overload then
		/// reports as unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return this.Equals(obj as BatteryDesiredSettings);
		}

		/// <summary>
		/// Lifted == on nullables treats two nulls as equal and a null against a value as unequal.
		/// For example, MaxChargeCurrent null versus 0 gives false. Decimal comparison is by value,
		/// so 4.0 equals 4.00. Any property added to the class must be added here and in
		/// GetHashCode.
		/// </summary>
		public bool Equals(BatteryDesiredSettings other)
		{
			return other != null &&
			       this.MaxChargeVoltage == other.MaxChargeVoltage &&
			       this.MinDischargeVoltage == other.MinDischargeVoltage &&
			       this.MaxChargeCurrent == other.MaxChargeCurrent &&
			       this.MaxDischargeCurrent == other.MaxDischargeCurrent &&
			       this.MaxOffgridDischargeCurrent == other.MaxOffgridDischargeCurrent &&
			       this.MinSoCPercent == other.MinSoCPercent &&
			       this.MinOffgridSoCPercent == other.MinOffgridSoCPercent &&
			       this.ChargeVMaxOverride == other.ChargeVMaxOverride &&
			       this.ChargeIMaxOverride == other.ChargeIMaxOverride &&
			       this.DischargeVMinOverride == other.DischargeVMinOverride &&
			       this.DischargeIMaxOverride == other.DischargeIMaxOverride &&
			       this.SoC0to1Override == other.SoC0to1Override &&
			       this.WarningCodeOverride == other.WarningCodeOverride &&
			       this.AlarmCodeOverride == other.AlarmCodeOverride &&
			       this.StatusOverride == other.StatusOverride &&
			       this.HighSoCProtection0to1 == other.HighSoCProtection0to1 &&
			       this.HighSoCProtectionIA == other.HighSoCProtectionIA &&
			       this.IsLeadAcidSpecialOn == other.IsLeadAcidSpecialOn &&
			       this.DisableLowVoltageChargeLimit == other.DisableLowVoltageChargeLimit &&
			       this.LowVoltageChargeLimitThresholdV == other.LowVoltageChargeLimitThresholdV &&
			       this.LowVoltageChargeLimitMultiplierC == other.LowVoltageChargeLimitMultiplierC &&
			       this.MaxPerModuleChargeVoltage == other.MaxPerModuleChargeVoltage;
		}

		/// <summary>
		/// Starts from a seed, then for each property multiplies the running value by a constant
		/// and adds that property's hash. A null nullable contributes 0. The properties are mixed
		/// in the same order Equals compares them, and the result depends on that order. The
		/// multiplications exceed int range and rely on wrapping, which holds in C#'s default
		/// unchecked context.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = -1022115495;
			hashCode = hashCode * -1521134295 + this.MaxChargeVoltage.GetHashCode();
			hashCode = hashCode * -1521134295 + this.MinDischargeVoltage.GetHashCode();
			hashCode = hashCode * -1521134295 + this.MaxChargeCurrent.GetHashCode();
			hashCode = hashCode * -1521134295 + this.MaxDischargeCurrent.GetHashCode();
			hashCode = hashCode * -1521134295 + this.MaxOffgridDischargeCurrent.GetHashCode();
			hashCode = hashCode * -1521134295 + this.MinSoCPercent.GetHashCode();
			hashCode = hashCode * -1521134295 + this.MinOffgridSoCPercent.GetHashCode();
			hashCode = hashCode * -1521134295 + this.ChargeVMaxOverride.GetHashCode();
			hashCode = hashCode * -1521134295 + this.ChargeIMaxOverride.GetHashCode();
			hashCode = hashCode * -1521134295 + this.DischargeVMinOverride.GetHashCode();
			hashCode = hashCode * -1521134295 + this.DischargeIMaxOverride.GetHashCode();
			hashCode = hashCode * -1521134295 + this.SoC0to1Override.GetHashCode();
			hashCode = hashCode * -1521134295 + this.WarningCodeOverride.GetHashCode();
			hashCode = hashCode * -1521134295 + this.AlarmCodeOverride.GetHashCode();
			hashCode = hashCode * -1521134295 + this.StatusOverride.GetHashCode();
			hashCode = hashCode * -1521134295 + this.HighSoCProtection0to1.GetHashCode();
			hashCode = hashCode * -1521134295 + this.HighSoCProtectionIA.GetHashCode();
			hashCode = hashCode * -1521134295 + this.IsLeadAcidSpecialOn.GetHashCode();
			hashCode = hashCode * -1521134295 + this.DisableLowVoltageChargeLimit.GetHashCode();
			hashCode = hashCode * -1521134295 + this.LowVoltageChargeLimitThresholdV.GetHashCode();
			hashCode = hashCode * -1521134295 + this.LowVoltageChargeLimitMultiplierC.GetHashCode();
			hashCode = hashCode * -1521134295 + this.MaxPerModuleChargeVoltage.GetHashCode();
			return hashCode;
		}
	}
}
