/*
 * Holds two adjustment ranges, a decimal for real power and a ushort for reactive power, in
 * get-only properties set once by the constructor.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Telemetry
{
	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandITelemetry : ITelemetryBand
	{
		public InverterBandITelemetry(decimal rangeRealPowerAdjust, ushort rangeReactPowerAdjust)
		{
			this.RangeRealPowerAdjust = rangeRealPowerAdjust;
			this.RangeReactPowerAdjust = rangeReactPowerAdjust;
		}

		public decimal RangeRealPowerAdjust { get; }

		public ushort RangeReactPowerAdjust { get; }

	}
}
