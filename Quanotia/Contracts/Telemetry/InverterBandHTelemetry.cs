/*
 * Stores six grid connection limits: the lowest PV feeding voltage, a reconnect delay, and low and
 * high bounds for grid voltage and frequency. They sit in get-only properties that only the
 * constructor can set, so Json.NET can fill them only through the constructor's matching parameter
 * names.
 */
using Newtonsoft.Json;
using Quanotia.Units;
using System;

namespace Quanotia.Contracts.Telemetry
{
	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandHTelemetry : ITelemetryBand
	{
		public InverterBandHTelemetry(Volt lowestFeedingPVVoltage, TimeSpan reconnectTime, Volt lowLimitGridVoltage, Volt highLimitGridVoltage, Frequency lowLimitGridFrequency, Frequency highLimitGridFreqency)
		{
			this.LowestFeedingPVVoltage = lowestFeedingPVVoltage;
			this.ReconnectTime = reconnectTime;
			this.LowLimitGridVoltage = lowLimitGridVoltage;
			this.HighLimitGridVoltage = highLimitGridVoltage;
			this.LowLimitGridFrequency = lowLimitGridFrequency;
			this.HighLimitGridFreqency = highLimitGridFreqency;
		}

		public Volt LowestFeedingPVVoltage { get; }
		public TimeSpan ReconnectTime { get; }
		public Volt LowLimitGridVoltage { get; }
		public Volt HighLimitGridVoltage { get; }
		public Frequency LowLimitGridFrequency { get; }
		public Frequency HighLimitGridFreqency { get; }
	}
}
