/*
 * Checks that every expected managed inverter setting appears among the actual ones, yielding a
 * message for each missing or mismatched name. Settings present only in the actual list are
 * ignored, and Compare reduces the result to match or no match.
 */
using System.Collections.Generic;
using System.Linq;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;

namespace Quanotia.Contracts.Api.Settings.Readers
{
    public class ManagedSettingCompatibleComparer : IComparer<IEnumerable<ManagedInverterSettingDesired>>
    {
        /// <summary>
        /// A new instance is created on each access.
        /// </summary>
        public static ManagedSettingCompatibleComparer Default => new ManagedSettingCompatibleComparer();
        public IEnumerable<string> GetDifferences(IEnumerable<ManagedInverterSettingDesired> expected, IEnumerable<ManagedInverterSettingDesired> actual)
        {
            // A lookup tolerates several actual entries with one name, and boolean values are
            // uppercased so "true" and "True" compare equal.
            var actualDictionary = actual.ToLookup(x => x.Name, x => 
            (Source: x.Source, Type:x.ExecutionType, ValueType:x.ValueType, Value:x.ValueType == InverterSettingValueType.Boolean ? x.Value.ToUpperInvariant() : x.Value));
            // Duplicate expected names make ToDictionary throw, but only once the iterator is
            // enumerated.
            var expectedDictionary = expected.ToDictionary(x => x.Name, x =>
                (Source: x.Source, Type: x.ExecutionType, ValueType: x.ValueType, Value: x.ValueType == InverterSettingValueType.Boolean ? x.Value.ToUpperInvariant() : x.Value));
            foreach (var expectedSetting in expectedDictionary)
            {
                var settingExistsForName = actualDictionary.Contains(expectedSetting.Key);
                if (!settingExistsForName)
                {
                    yield return $"Missing setting for {expectedSetting.Key} expecting {expectedSetting.Value}";
                    continue;
                }

                // Tuple equality needs source, execution type, value type and value all to match
                // one actual entry.
                var containsExpectedSetting = settingExistsForName && actualDictionary[expectedSetting.Key].Contains(expectedSetting.Value);
                if (!containsExpectedSetting)
                {
                    yield return $"Setting different for {expectedSetting.Key} expecting {expectedSetting.Value} but got {string.Join(", ", actualDictionary[expectedSetting.Key])}";
                }
            }
        }
        
        /// <summary>
        /// Never returns a positive value; Any stops at the first yielded difference.
        /// </summary>
        public int Compare(IEnumerable<ManagedInverterSettingDesired> expected, IEnumerable<ManagedInverterSettingDesired> actual)
        {
            var differences = GetDifferences(expected, actual);
            return differences.Any() ? -1 : 0;
        }
    }
}
