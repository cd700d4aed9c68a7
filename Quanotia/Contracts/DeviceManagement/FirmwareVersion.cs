/*
 * Describes one component's version, together with its type, name, display text and an official
 * flag. Version strings are parsed into System.Version, and a single bare number becomes
 * major.0.0. VersionAsString prints the full version only for the Software type and just the major
 * number for every other type. Two static lists, filled once by the static constructor, give the
 * order in which firmware types are updated; the second list adds Battery at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Contracts.DeviceManagement
{
    public class FirmwareVersion
    {
        private static List<FirmwareType> firmwareTypeUpdateOrder;
        public FirmwareType FirmwareType { get; set; } = FirmwareType.Unknown;

        public string Name { get; set; } = string.Empty;

        public bool IsOfficial { get; set; } = false;

        public FirmwareVersion()
        {
        }

        public FirmwareVersion(FirmwareType firmwareType, string name, Version version, string versionDisplay, bool isOfficial)
        {
            FirmwareType = firmwareType;
            Name = name;
            Version = version;
            VersionDisplay = versionDisplay;
            IsOfficial = isOfficial;
        }

        /// <summary>
        /// The string is parsed before chaining, so a malformed string throws here and a null or
        /// blank string leaves Version null.
        /// </summary>
        public FirmwareVersion(FirmwareType firmwareType, string name, string version, string versionDisplay, bool isOfficial)
            : this(firmwareType, name, FirmwareStringToVersion(version), versionDisplay, isOfficial)
        {
        }

        public Version Version { get; set; }
        public string VersionDisplay { get; set; }

        public string VersionAsString()
        {
            if (Version == null)
            {
                return string.Empty;
            }

            // Software keeps every component, such as "1.4.2", while other types print only the
            // major part, so an Inverter version of 7.0.0 prints "7".
            if (FirmwareType == FirmwareType.Software)
            {
                return Version.ToString();
            }

            return Version.Major.ToString();
        }

        public static Version FirmwareStringToVersion(string firmwareString)
        {
            if (string.IsNullOrWhiteSpace(firmwareString))
            {
                return null;
            }

            // Dotted strings go to Version's own parser, which needs two to four numeric parts and
            // throws on anything else; "1.2.3" becomes 1.2.3.
            if (firmwareString.Contains('.'))
            {
                return new Version(firmwareString);
            }

            // A bare number such as "42" becomes 42.0.0, and int.Parse throws on text that is not
            // numeric.
            return new Version(int.Parse(firmwareString), 0, 0);
        }

        /// <summary>
        /// The shared list is returned as it is, so a caller that changes it changes the order seen
        /// by every other caller.
        /// </summary>
        public static List<FirmwareType> FirmwareTypeUpdateOrder => firmwareTypeUpdateOrder;

        private static List<FirmwareType> firmwareTypeUpdateOrderV2;

        public static List<FirmwareType> FirmwareTypeUpdateOrderV2 => firmwareTypeUpdateOrderV2;

        static FirmwareVersion()
        {
            firmwareTypeUpdateOrder = new()
            {
                FirmwareType.Software,
                FirmwareType.Inverter,
                FirmwareType.Meter
            };
            firmwareTypeUpdateOrderV2 = new()
            {
                FirmwareType.Software,
                FirmwareType.Inverter,
                FirmwareType.Meter,
                FirmwareType.Battery
            };
        }
    }
}
