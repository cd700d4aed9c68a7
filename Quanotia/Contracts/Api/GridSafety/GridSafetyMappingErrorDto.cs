/*
 * Describes one problem found while mapping a grid safety profile's setting for a hardware
 * configuration. It names the profile by id and name, gives the setting and classifies the problem
 * with MappingErrorType. Duplicates, SettingPath and GoodWeName stay null unless the caller passes
 * them, so consumers must allow for null.
 */
using System;

namespace Quanotia.Contracts.Api.GridSafety
{
    public class GridSafetyMappingErrorDto
    {
        public GridSafetyMappingErrorDto(Guid profileId, string profileName, string hardwareConfig, string setting,
            MappingErrorType type, int? duplicates = null, string settingPath = null, string goodWeName = null)
        {
            ProfileId = profileId;
            ProfileName = profileName;
            HardwareConfig = hardwareConfig;
            Setting = setting;
            Type = type;
            Duplicates = duplicates;
            SettingPath = settingPath;
            GoodWeName = goodWeName;
        }

        public Guid ProfileId { get; }
        public string ProfileName { get; }
        public string HardwareConfig { get; }
        public string Setting { get; }
        public MappingErrorType Type { get; }
        public int? Duplicates { get; }
        public string SettingPath { get; }
        public string GoodWeName { get; }
    }
}
