using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Quanotia.Contracts.DeviceSettings.SettingsV2
{
    /// <summary>
    /// The schedules a settings V2 device reports, in the same shape as the desired ones.
    /// </summary>
    public sealed class ScheduleSettingsV2Reported : ScheduleSettingsV2Desired
    {
        [JsonConstructor]
        public ScheduleSettingsV2Reported(int version, ReadOnlyDictionary<string, ScheduleV2Dto> schedules)
            : base(version, schedules)
        {
        }
    }
}
