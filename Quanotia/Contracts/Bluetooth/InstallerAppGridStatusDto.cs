/*
 * Immutable snapshot of grid voltage, current, total active power, frequency and a duration, each
 * nullable so that a missing reading stays null. The parameterless constructor leaves every
 * property null, and the other stores its arguments unchanged.
 */
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth
{
    public class InstallerAppGridStatusDto
    {
        public InstallerAppGridStatusDto()
        {
        }

        public InstallerAppGridStatusDto(Volt? gridVoltage, Ampere? gridCurrent, Watt? totalActiveGridPower, Frequency? frequency, NodaTime.Duration? duration)
        {
            GridVoltage = gridVoltage;
            GridCurrent = gridCurrent;
            TotalActiveGridPower = totalActiveGridPower;
            Frequency = frequency;
            Duration = duration;
        }

        public Volt? GridVoltage { get; }
        public Ampere? GridCurrent { get; }
        public Watt? TotalActiveGridPower { get; }
        public Frequency? Frequency { get; }
        public NodaTime.Duration? Duration { get; }
    }
}
