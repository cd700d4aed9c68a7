/*
 * Immutable snapshot of one battery module's readings, all set once through the constructor.
 */
using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
    public class BatteryModuleDto
    {
        public Capacity Capacity { get; }
        public Volt Voltage { get; }
        /// <summary>
        /// Recomputed on every read as voltage times current, e.g. 50 V at 2 A gives 100 W.
        /// </summary>
        public Watt Power => Voltage * Current;
        public Ampere Current { get; }
        /// <summary>
        /// Stored exactly as passed; the constructor does no range check.
        /// </summary>
        public decimal SoC0to1 { get; }
        public string Status { get; }
        public string Name { get; }

        public BatteryModuleDto(Capacity capacity, Volt voltage, Ampere current, decimal soC0to1, string status, string name)
        {
            this.Capacity = capacity;
            this.Voltage = voltage;
            this.Current = current;
            this.SoC0to1 = soC0to1;
            this.Status = status;
            this.Name = name;
        }
    }
}
