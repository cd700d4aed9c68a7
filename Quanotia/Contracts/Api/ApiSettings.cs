/*
 * Collects numeric service settings from strings or from typed values. The string constructor
 * parses each integer setting with int.TryParse and assigns it only on success, so the two
 * Duration properties keep their initialiser defaults of 5 minutes and 2 hours, and the nullable
 * ints stay null, when a value is missing or not a whole number. The typed constructor copies
 * every argument as given, replacing those defaults.
 */
using NodaTime;

namespace Quanotia.Contracts.Api
{
    public class ApiSettings
    {
        public ApiSettings(string howOldIsOfflineMinutesSetting, string ioTHubEventsSecrets, string schedulesRemoveOlderThanHours, string dynamicDataMultipleMax, string pylonNominalMinSoC0To1, string configurationDataMultipleNMax, string getRelaysDataMultipleNMax, string setRelaysDataMultipleNMax, string maxSchedulesPerSystem)
        {
            // Property initialisers run before this body, so a failed parse leaves the default:
            // "10" gives 10 minutes, while null, "" or "7.5" keeps 5 minutes.
            if (int.TryParse(howOldIsOfflineMinutesSetting, out var offlineMinutes))
            {
                HowOldIsOffline = Duration.FromMinutes(offlineMinutes);
            }

            IoTHubEventsSecrets = ioTHubEventsSecrets;

            // Same pattern in hours: "24" gives 24 hours, and anything unparsable keeps the 2 hour
            // default.
            if (int.TryParse(schedulesRemoveOlderThanHours, out var removeSchedulesOlderThanHours))
            {
                SchedulesRemoveOlderThan = Duration.FromHours(removeSchedulesOlderThanHours);
            }

            if (int.TryParse(dynamicDataMultipleMax, out var dynamicDataMax))
            {
                DynamicDataMultipleMax = dynamicDataMax;
            }

            if (int.TryParse(pylonNominalMinSoC0To1, out var pylonNominalMinSoC))
            {
                PylonNominalMinSoC0To1 = pylonNominalMinSoC;
            }

            if (int.TryParse(configurationDataMultipleNMax, out var configurationDataMax))
            {
                ConfigurationDataMultipleNMax = configurationDataMax;
            }

            if (int.TryParse(getRelaysDataMultipleNMax, out var relayDataMax))
            {
                GetRelaysDataMultipleNMax = relayDataMax;
            }
            if (int.TryParse(setRelaysDataMultipleNMax, out var setRelayDataMax))
            {
                SetRelaysDataMultipleNMax = setRelayDataMax;
            }

            if (int.TryParse(maxSchedulesPerSystem, out var setMaxSchedulesPerSystem))
            {
                MaxSchedulesPerSystem = setMaxSchedulesPerSystem;
            }
        }

        /// <summary>
        /// Duration is a struct, so a default(Duration) passed in becomes a zero duration rather
        /// than falling back to 5 minutes or 2 hours; null ints stay null.
        /// </summary>
        public ApiSettings(Duration howOldIsOffline, string ioTHubEventsSecrets, Duration schedulesRemoveOlderThan, int? dynamicDataMultipleMax, int? pylonNominalMinSoC0To1, int? configurationDataMultipleNMax, int? getRelaysDataMultipleNMax, int? setRelaysDataMultipleNMax, int? maxSchedulesPerSystem)
        {
            HowOldIsOffline = howOldIsOffline;
            IoTHubEventsSecrets = ioTHubEventsSecrets;
            SchedulesRemoveOlderThan = schedulesRemoveOlderThan;
            DynamicDataMultipleMax = dynamicDataMultipleMax;
            PylonNominalMinSoC0To1 = pylonNominalMinSoC0To1;
            ConfigurationDataMultipleNMax = configurationDataMultipleNMax;
            GetRelaysDataMultipleNMax = getRelaysDataMultipleNMax;
            SetRelaysDataMultipleNMax = setRelaysDataMultipleNMax;
            MaxSchedulesPerSystem = maxSchedulesPerSystem;
        }

        /// <summary>
        /// Used when the string constructor cannot parse its minutes value; the typed constructor
        /// always overwrites it.
        /// </summary>
        public Duration HowOldIsOffline { get; } = Duration.FromMinutes(5);

        public string IoTHubEventsSecrets { get; set; }

        public Duration SchedulesRemoveOlderThan { get; } = Duration.FromHours(2);

        public int? DynamicDataMultipleMax { get; set; }

        public int? PylonNominalMinSoC0To1 { get; }

        public int? ConfigurationDataMultipleNMax { get; set; }

        public int? GetRelaysDataMultipleNMax { get; set; }
        public int? SetRelaysDataMultipleNMax { get; set; }
        public int? MaxSchedulesPerSystem { get; set; }
    }
}
