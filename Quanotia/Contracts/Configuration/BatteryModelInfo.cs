/*
 * Parses a JSON list of battery models into a dictionary keyed by model name, then picks a minimum
 * off-grid state of charge for a given model and firmware version. ReplaceMinOffgridSoc looks the
 * model up and hands its entries to NewOffgridSocValue, which chooses the value.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using System;

namespace Quanotia.Contracts.Configuration
{
    public class BatteryModelInfo
    {
        public Dictionary<string, BatteryModelInfoDto> BatteryModelInfos { get; private set; } =
            new Dictionary<string, BatteryModelInfoDto>();

        public BatteryModelInfo(string config)
        {
            if (!string.IsNullOrEmpty(config))
            {
                var batteryModelInfos = JsonConvert.DeserializeObject<List<BatteryModelInfoDto>>(config);
                // ToDictionary throws on two entries with the same ModelName or on a null one; a
                // null or empty config skips parsing and leaves the dictionary empty.
                BatteryModelInfos = batteryModelInfos.ToDictionary(p => p.ModelName);
            }
        }

        public int? ReplaceMinOffgridSoc(string batteryModel, double? firmwareVersion)
        {
            var batteryModelInfo = BatteryModelInfos.FirstOrDefault(p => p.Key == batteryModel);
            if (batteryModelInfo.Value?.MinOffgridSoc != null)
            {
                var newSoc = NewOffgridSocValue(firmwareVersion, batteryModelInfo.Value.MinOffgridSoc);
                return newSoc;
            }

            return null;
        }

        internal int? NewOffgridSocValue(double? firmwareVersion, MinOffgridSocDto[] minOffgridSoc)
        {
            // An entry without firmware acts as a catch-all and must be the only entry; alongside
            // any other entry it throws.
            if (minOffgridSoc.Any(p => !p.FirmWare.HasValue) && minOffgridSoc.Count() > 1)
            {
                throw new Exception($"NewOffgridSocValue: firmware null can be the only value");
            }

            if (minOffgridSoc.Any(p => !p.FirmWare.HasValue))
            {
                return minOffgridSoc.First(p => !p.FirmWare.HasValue).Value;
            }

            // Example: entries 2.0→20 and 3.0→30 with firmware 2.5 are ordered 3.0, 2.0; only 2.0
            // satisfies 2.5 >= FirmWare, so 20 is returned. A null firmware version, or one older
            // than every entry, matches none and yields null.
            var comparisonOffgridSocs =
                minOffgridSoc.OrderByDescending(p => p.FirmWare).Select(p => new
                {
                    firmware = p.FirmWare, value = p.Value, isInRange = firmwareVersion >= p.FirmWare
                });
            var offgridSoc = comparisonOffgridSocs.FirstOrDefault(p => p.isInRange);
            return offgridSoc?.value;
        }
    }

    public class BatteryModelInfoDto
    {
        public string? ModelName { get; set; }
        public MinOffgridSocDto[]? MinOffgridSoc { get; set; }
    }
}
