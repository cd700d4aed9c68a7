/*
 * Holds a device's desired and reported settings, either as objects or parsed from JSON strings.
 * DesiredAndReportedString keeps the two JSON strings unparsed.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Contracts.ViewModels
{
    public class DesiredAndReported
    {
        public DesiredAndReported(RossDesiredSettings desired, RossReportedSettings reported)
        {
            Desired = desired;
            Reported = reported;
        }

        /// <summary>
        /// A null or empty string gives a null side instead of being parsed, so either property can
        /// be null. Non-empty text goes to the matching FromJson.
        /// </summary>
        public DesiredAndReported(string desired, string reported)
        {
            Desired = !string.IsNullOrEmpty(desired)
                ? RossDesiredSettings.FromJson(desired)
                : null;

            Reported = !string.IsNullOrEmpty(reported)
                ? RossReportedSettings.FromJson(reported)
                : null;
        }

        public RossDesiredSettings Desired { get; }

        public RossReportedSettings Reported { get; }
    }

    public class DesiredAndReportedString
    {
        public DesiredAndReportedString(string desired, string reported)
        {
            Desired = desired;
            Reported = reported;
        }

        public string Desired { get; }

        public string Reported { get; }
    }
}
