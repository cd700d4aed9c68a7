/*
 * Captures the inverter's line-1 grid readings, its work and error modes, and the configured fault
 * trip values with their delays. It also records the state of a self-test run, including simulated
 * voltage and frequency, the current step, the result and a start flag. Values arrive through the
 * constructor and are exposed through properties with private setters, so the record is fixed once
 * built. No checks run on any value.
 */
namespace Quanotia.Contracts.Telemetry
{
using Newtonsoft.Json;
	using Quanotia.Units;
using Quanotia.Utils;
using System;

	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandFTelemetry : ITelemetryBand
	{
		/// <summary>
		/// Each parameter name differs from its property name only in the case of the first letter,
		/// which Json.NET's case-insensitive matching accepts when it builds objects through this
		/// constructor.
		/// </summary>
		public InverterBandFTelemetry(Volt vac1, Frequency fac1, Watt pacL, ReadWorkMode readWorkMode, InverterErrorMode inverterErrorMode, Volt line1AvgFaultValue, TimeSpan line1AvgFaultTime, Volt line1VHighfaultValue, TimeSpan line1VHighfaultTime, Volt line1VLowfaultValue, TimeSpan line1VLowfaultTime, Frequency line1FHighfaultValueCom, TimeSpan line1FhighfaultTimeCom, Frequency line1FlowfaultValueCom, TimeSpan line1FlowfaultTimeCom, Frequency line1FHighfaultValue, TimeSpan line1FHighfaultTime, Frequency line1FLowfaultValue, TimeSpan line1FLowfaultTime, Volt simVoltage, Frequency simFrequency, TestResult testResult, ushort selfTestStep, bool startTest)
		{
			this.Vac1 = vac1;
			this.Fac1 = fac1;
			this.PacL = pacL;
			this.ReadWorkMode = readWorkMode;
			this.InverterErrorMode = inverterErrorMode;
			this.Line1AvgFaultValue = line1AvgFaultValue;
			this.Line1AvgFaultTime = line1AvgFaultTime;
			this.Line1VHighfaultValue = line1VHighfaultValue;
			this.Line1VHighfaultTime = line1VHighfaultTime;
			this.Line1VLowfaultValue = line1VLowfaultValue;
			this.Line1VLowfaultTime = line1VLowfaultTime;
			// Two frequency trip sets are kept: the ones suffixed Com and the unsuffixed ones from
			// Line1FHighfaultValue onward. Each set is stored independently and neither is derived
			// from the other.
			this.Line1FHighfaultValueCom = line1FHighfaultValueCom;
			this.Line1FhighfaultTimeCom = line1FhighfaultTimeCom;
			this.Line1FlowfaultValueCom = line1FlowfaultValueCom;
			this.Line1FlowfaultTimeCom = line1FlowfaultTimeCom;
			this.Line1FHighfaultValue = line1FHighfaultValue;
			this.Line1FHighfaultTime = line1FHighfaultTime;
			this.Line1FLowfaultValue = line1FLowfaultValue;
			this.Line1FLowfaultTime = line1FLowfaultTime;
			this.SimVoltage = simVoltage;
			this.SimFrequency = simFrequency;
			this.TestResult = testResult;
			// SelfTestStep is a bare ushort with no range check, and StartTest is stored as given,
			// so nothing here ties the step to whether a test was started.
			this.SelfTestStep = selfTestStep;
			this.StartTest = startTest;
		}
		public Volt Vac1 { get; private set; }
		public Frequency Fac1 { get; private set; }
		public Watt PacL { get; private set; }
		public ReadWorkMode ReadWorkMode { get; private set; }
		public InverterErrorMode InverterErrorMode { get; private set; }
		public Volt Line1AvgFaultValue { get; private set; }
		public TimeSpan Line1AvgFaultTime { get; private set; }
		public Volt Line1VHighfaultValue { get; private set; }

		public TimeSpan Line1VHighfaultTime { get; private set; }

		public Volt Line1VLowfaultValue { get; private set; }

		public TimeSpan Line1VLowfaultTime { get; private set; }

		public Frequency Line1FHighfaultValueCom { get; private set; }

		public TimeSpan Line1FhighfaultTimeCom { get; private set; }

		public Frequency Line1FlowfaultValueCom { get; private set; }

		public TimeSpan Line1FlowfaultTimeCom { get; private set; }

		public Frequency Line1FHighfaultValue { get; private set; }

		public TimeSpan Line1FHighfaultTime { get; private set; }

		public Frequency Line1FLowfaultValue { get; private set; }

		public TimeSpan Line1FLowfaultTime { get; private set; }

		public Volt SimVoltage { get; private set; }

		public Frequency SimFrequency { get; private set; }

		public TestResult TestResult { get; private set; }

		public ushort SelfTestStep { get; private set; }

		public bool StartTest { get; private set; }
	}
}
