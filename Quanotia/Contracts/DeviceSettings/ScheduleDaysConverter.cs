/*
 * Converts a NodaTime IsoDayOfWeek into the ScheduleDays value for the same weekday.
 */
namespace Quanotia.Contracts.DeviceSettings
{
    using NodaTime;

    /// <summary>
    /// Transform ScheduleDays.
    /// </summary>
    public static class ScheduleDaysConverter
    {
        /// <summary>
        /// Transform ScheduleDays from corresponding IsoDayOfWeek.
        /// </summary>
        /// <param name="source">source IsoDayOfWeek.</param>
        /// <returns>ScheduleDays.</returns>
        public static ScheduleDays FromIsoDayOfWeek(IsoDayOfWeek source)
        {
            // Each named weekday maps to the ScheduleDays member of the same name.
            // IsoDayOfWeek.None, or any out-of-range value cast to the enum, falls to default and
            // returns Never rather than throwing.
            switch (source)
            {
                case IsoDayOfWeek.Monday:
                    return ScheduleDays.Monday;
                case IsoDayOfWeek.Tuesday:
                    return ScheduleDays.Tuesday;
                case IsoDayOfWeek.Wednesday:
                    return ScheduleDays.Wednesday;
                case IsoDayOfWeek.Thursday:
                    return ScheduleDays.Thursday;
                case IsoDayOfWeek.Friday:
                    return ScheduleDays.Friday;
                case IsoDayOfWeek.Saturday:
                    return ScheduleDays.Saturday;
                case IsoDayOfWeek.Sunday:
                    return ScheduleDays.Sunday;
                default:
                    return ScheduleDays.Never;
            }
        }
    }
}
