/*
 * Setting change that carries a set of relay settings, given only through the constructor.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings
{
    public class RelaySettingsChangeRequestDto : SettingChangeRequestDto
    {
        public RelaySettingsChangeRequestDto(IEnumerable<RelaySettingsDto> relaySettings)
        {
            RelaySettings = relaySettings;
        }

        /// <summary>
        /// Get-only, and the sequence is stored as passed, without copying.
        /// </summary>
        public IEnumerable<RelaySettingsDto> RelaySettings { get; }
    }
}
