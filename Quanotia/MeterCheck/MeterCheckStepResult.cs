/*
 * Mutable per-step result of a meter check, keyed by phase character and step number, with
 * nullable power readings, a pass flag and an issue.
 */
using Quanotia.Contracts.Bluetooth.MeterTest;
using Quanotia.Units;

namespace Quanotia.MeterCheck
{
	public class MeterCheckStepResult
	{
		/// <summary>
		/// RampPower and GridTarget are not set here and stay null until assigned; gridActual,
		/// stepPassed and stepIssue default to null.
		/// </summary>
		public MeterCheckStepResult(char phase, int step, MeterTestStateEnum stepState, Watt? priorInverterP, Watt? priorGridP, Watt? gridActual = null, bool? stepPassed = null, MeterCheckIssue? stepIssue = null)
		{
			Phase = phase;
			Step = step;
			StepState = stepState;
			PriorInverterP = priorInverterP;
			PriorGridP = priorGridP;
			GridActual = gridActual;
			StepPassed = stepPassed;
			StepIssue = stepIssue;
		}

		public char Phase { get; set; }

		public int Step { get; set; }

		public MeterTestStateEnum StepState { get; set; }

		public Watt? PriorInverterP { get; set; }

		public Watt? PriorGridP { get; set; }

		public Watt? RampPower { get; set; }

		public Watt? GridTarget { get; set; }

		public Watt? GridActual { get; set; }

		public bool? StepPassed { get; set; }

		public MeterCheckIssue? StepIssue { get; set; }
	}
}
