/*
 * Adds one optional setting to a settings change request, serialized under the JSON name
 * haveDataTest.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Api.Settings.ChangeRequests
{
    public class DataTestSettingsChangeRequestDto : SettingChangeRequestDto
    {
        [JsonProperty("haveDataTest")]
        public bool? HaveDataTest { get; set; }
    }
}
