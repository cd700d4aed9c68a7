/*
 * Immutable grid reading taken at TimeSent: total power, voltage, current and status, optional
 * per-phase power, voltage and status for up to three phases, a frequency, and two display flags.
 */
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
    public class LiveGridInfoDto : LiveInfoDto
    {
        /// <summary>
        /// Stores each argument unchanged; nothing is validated or cross-checked, so callers must
        /// keep the per-phase values consistent with PhaseNumber.
        /// </summary>
        public LiveGridInfoDto(Instant timeSent, Watt powerW, Volt voltage, Ampere current, string status, string phase1Status, string phase2Status, string phase3Status, int phaseNumber, Watt? phase1Active, Watt? phase2Active, Watt? phase3Active,Volt? phase1Voltage,Volt? phase2Voltage,Volt? phase3Voltage, Frequency frequency, bool showCurrentFigure, bool showVoltageMeasureAtInverterHint) : base(timeSent)
        {
            PowerW = powerW;
            Voltage = voltage;
            Current = current;
            Status = status;
            Phase1Status = phase1Status;
            Phase2Status = phase2Status;
            Phase3Status = phase3Status;
            Phase1Active = phase1Active;
            Phase2Active = phase2Active;
            Phase3Active = phase3Active;
            Phase1Voltage = phase1Voltage;
            Phase2Voltage = phase2Voltage;
            Phase3Voltage = phase3Voltage;
            PhaseNumber = phaseNumber;
            this.Frequency = frequency;
            this.ShowCurrentFigure = showCurrentFigure;
            this.ShowVoltageMeasureAtInverterHint = showVoltageMeasureAtInverterHint;

        }

        public Watt PowerW { get; }
        public Volt Voltage { get; }
        public Ampere Current { get; }
        /// <summary>
        /// May be null, so a reading can carry fewer than three phases; the per-phase voltages
        /// below work the same way.
        /// </summary>
        public Watt? Phase1Active { get; }
        public Watt? Phase2Active { get; }
        public Watt? Phase3Active { get; }
        public Volt? Phase1Voltage { get; }
        public Volt? Phase2Voltage { get; }
        public Volt? Phase3Voltage { get; }
        public string Phase1Status { get; }
        public string Phase2Status { get; }
        public string Phase3Status { get; }
        public string Status { get; }
        public int PhaseNumber { get; }
        public Frequency Frequency { get; }
        /// <summary>
        /// Both flags are decided by whoever builds the object; this class only stores them for
        /// display.
        /// </summary>
        public bool ShowCurrentFigure { get; }
        public bool ShowVoltageMeasureAtInverterHint { get; }
     
    }
}
