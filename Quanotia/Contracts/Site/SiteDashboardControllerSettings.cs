/*
 * Settings holder whose only value, a battery-full threshold, is kept as unparsed text.
 */
using System.Dynamic;

namespace Quanotia.Contracts.Site
{
    public class SiteDashboardControllerSettings
    {
        public string BatteryFullThreshold { get; set; }
    }
}
