/*
 * Holds the meter-check test parameters that MeterCheckRepository.GetSettings builds from the
 * settings table, each replaced by its default when missing or unparsable.
 */
namespace Quanotia.MeterCheck
{
    public class MeterCheckSettings
    {
        /// <summary>
        /// Stores values as given, without range checks; with the repository defaults,
        /// MinNumberOfRamps is 3 and MaxNumberOfRamps is 5.
        /// </summary>
        public MeterCheckSettings(
            int initialPowerRateW,
            int initialPowerThresholdW,
            int minNumberOfRamps,
            int maxNumberOfRamps,
            int stepStartDelaySec,
            int initialStepPeriodSec,
            int stepPeriodSec,
            int stepDelaySec,
            int stepPowerRateW,
            int testBufferPeriodSec,
            decimal passThreshold0To1,
            int thirdPartyThresholdW
)
        {
            InitialPowerRateW = initialPowerRateW;
            InitialPowerThresholdW = initialPowerThresholdW;
            MinNumberOfRamps = minNumberOfRamps;
            MaxNumberOfRamps = maxNumberOfRamps;
            StepStartDelaySec = stepStartDelaySec;
            InitialStepPeriodSec = initialStepPeriodSec;
            StepPeriodSec = stepPeriodSec;
            StepDelaySec = stepDelaySec;
            StepPowerRateW = stepPowerRateW;
            TestBufferPeriodSec = testBufferPeriodSec;
            PassThreshold0To1 = passThreshold0To1;
            ThirdPartyThresholdW = thirdPartyThresholdW;
        }

        public int InitialPowerRateW { get; set; }
        public int InitialPowerThresholdW { get; set; }

        public int MinNumberOfRamps { get; set; }
        public int MaxNumberOfRamps { get; set; }

        /// <summary>
        /// The repository defaults for these four are 0, 20, 15 and 5.
        /// </summary>
        public int StepStartDelaySec { get; set; }
        public int InitialStepPeriodSec { get; set; }
        public int StepPeriodSec { get; set; }
        public int StepDelaySec { get; set; }
        public int StepPowerRateW { get; set; }

        public int TestBufferPeriodSec { get; set; }

        /// <summary>
        /// The only setting parsed as a decimal rather than an int; its repository default is 0.5.
        /// </summary>
        public decimal PassThreshold0To1 { get; set; }

        public int ThirdPartyThresholdW { get; set; }
    }
}
