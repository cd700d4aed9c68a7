using System;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// Represents the days that a dayparted schedule should run on.
    /// </summary>
    [Flags]
    public enum ScheduleDays : byte
    {
        /// <summary>
        /// Each day is a single bit, so any set of days combines into one byte; Never is the empty
        /// set.
        /// </summary>
        Never = 0x00,
        Sunday = 0x01,
        Monday = 0x02,
        Tuesday = 0x04,
        Wednesday = 0x08,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40,
        /// <summary>
        /// Weekdays is 0x3E, Weekends is 0x41, and Everyday is 0x7F, leaving the top bit unused.
        /// </summary>
        Weekdays = Monday | Tuesday | Wednesday | Thursday | Friday,
        Weekends = Sunday | Saturday,
        Everyday = Weekdays | Weekends
    }
}
