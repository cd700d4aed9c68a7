using System;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Records when a named job last ran and the settings it ran with.
    /// </summary>
    public class QuanotiaJobHistory
    {
        public string JobName { get; set; }
        public DateTime LastRunUtc { get; set; }
        public string JobSettings { get; set; }

        public QuanotiaJobs GetQuanotiaJobs()
        {
            // JobName must exactly match a QuanotiaJobs member, case-sensitively. Enum.Parse throws
            // on null, empty or unknown names.
            return (QuanotiaJobs)Enum.Parse(typeof(QuanotiaJobs), JobName);
        }
    }
}
