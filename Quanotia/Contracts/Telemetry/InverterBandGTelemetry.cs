/*
 * Holds the inverter's clock reading as a single DateTime, serialized through
 * LocalDateTimeConverter instead of Json.NET's default date handling.
 */
namespace Quanotia.Contracts.Telemetry
{
	using Newtonsoft.Json;
	using Quanotia.Utils;
	using System;

	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandGTelemetry : ITelemetryBand
	{
		public InverterBandGTelemetry(DateTime inverterTimeLocal)
		{
			this.InverterTimeLocal = inverterTimeLocal;
		}
		[JsonConverter(typeof(LocalDateTimeConverter))]
		public DateTime InverterTimeLocal { get; private set; }
	}
}
