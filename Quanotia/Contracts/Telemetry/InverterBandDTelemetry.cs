/*
 * Holds four parallel battery schedule slots, each made of a start time, an end time, a decimal
 * power value and a work-week pair of a flag and a byte. All values are copied once from the
 * constructor into properties with private setters. The slots are numbered by name suffix rather
 * than stored in a collection, so adding a fifth slot means a new parameter group and four new
 * properties.
 */
namespace Quanotia.Contracts.Telemetry
{
	using Newtonsoft.Json;
	using System;

	[JsonObject(MemberSerialization.OptOut)]
	public class InverterBandDTelemetry : ITelemetryBand
	{

		public InverterBandDTelemetry(TimeSpan startTime1,
			 TimeSpan endTime1,
			 decimal batPower0to1_1,
			 (bool workState, byte weekParameter) workWeek1,
			 TimeSpan startTime2,
			 TimeSpan endTime2,
			 decimal batPower0to1_2,
			 (bool workState, byte weekParameter) workWeek2,
			 TimeSpan startTime3,
			 TimeSpan endTime3,
			 decimal batPower0to1_3,
			 (bool workState, byte weekParameter) workWeek3,
			 TimeSpan startTime4,
			 TimeSpan endTime4,
			 decimal batPower0to1_4,
			 (bool workState, byte weekParameter) workWeek4)
		{
			this.StartTime1 = startTime1;
			this.EndTime1 = endTime1;
			this.BatPower0to1_1 = batPower0to1_1;
			// Tuple element names exist only at compile time, so Json.NET writes this pair as
			// Item1 and Item2, not workState and weekParameter. Readers of the JSON must use those
			// positional names.
			this.WorkWeek1 = workWeek1;
			this.StartTime2 = startTime2;
			this.EndTime2 = endTime2;
			this.BatPower0to1_2 = batPower0to1_2;
			this.WorkWeek2 = workWeek2;
			this.StartTime3 = startTime3;
			this.EndTime3 = endTime3;
			this.BatPower0to1_3 = batPower0to1_3;
			this.WorkWeek3 = workWeek3;
			this.StartTime4 = startTime4;
			this.EndTime4 = endTime4;
			this.BatPower0to1_4 = batPower0to1_4;
			this.WorkWeek4 = workWeek4;
		}

		/// <summary>
		/// Start and end are stored independently, so an end earlier than its start is kept as
		/// given.
		/// </summary>
		public TimeSpan StartTime1 { get; private set; }
		public TimeSpan EndTime1 { get; private set; }

		public decimal BatPower0to1_1 { get; private set; }
		public (bool workState, byte weekParameter) WorkWeek1 { get; private set; }

		public TimeSpan StartTime2 { get; private set; }
		public TimeSpan EndTime2 { get; private set; }
		public decimal BatPower0to1_2 { get; private set; }
		public (bool workState, byte weekParameter) WorkWeek2 { get; private set; }

		public TimeSpan StartTime3 { get; private set; }
		public TimeSpan EndTime3 { get; private set; }
		public decimal BatPower0to1_3 { get; private set; }
		public (bool workState, byte weekParameter) WorkWeek3 { get; private set; }

		public TimeSpan StartTime4 { get; private set; }
		public TimeSpan EndTime4 { get; private set; }
		public decimal BatPower0to1_4 { get; private set; }
		public (bool workState, byte weekParameter) WorkWeek4 { get; private set; }
	}
}
