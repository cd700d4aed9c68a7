/*
 * Records one step of a meter test: the requested and measured battery power, the instant the
 * meter band was created, and arrays of actual power factors, actual active power and expected
 * active power in normal and reversed form.
 */
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    public class StepStateDto
    {
        /// <summary>
        /// The arrays are stored by reference, not copied, so later changes by the caller show
        /// through here, and nothing here checks that their lengths match.
        /// </summary>
        public StepStateDto(int step, Watt batteryPowerRequest, Watt actualBatteryPower, Instant meterBandCreation, GoodWePowerFactor[] actualPowerFactor, Watt[] actualActivePower, Watt[] expectedActivePower, Watt[] expectedActivePowerReversed)
        {
            Step = step;
            BatteryPowerRequest = batteryPowerRequest;
            ActualBatteryPower = actualBatteryPower;
            MeterBandCreation = meterBandCreation;
            ActualPowerFactor = actualPowerFactor;
            ActualActivePower = actualActivePower;
            ExpectedActivePower = expectedActivePower;
            ExpectedActivePowerReversed = expectedActivePowerReversed;
        }

        public int Step { get; }
        public Watt BatteryPowerRequest { get; }
        public Watt ActualBatteryPower { get; }
        public Instant MeterBandCreation { get; }
        public GoodWePowerFactor[] ActualPowerFactor { get; }
        public Watt[] ActualActivePower { get; }
        public Watt[] ExpectedActivePower { get; }
        public Watt[] ExpectedActivePowerReversed { get; }
    }

}
