namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Settings of ScheduleRepository: schedules that ended more than this many hours ago are
    /// removed from a device when a new one is added.
    /// </summary>
    public class ScheduleRepositorySettings
    {
        public int SchedulesRemoveOlderThanHours { get; set; }
    }
}
