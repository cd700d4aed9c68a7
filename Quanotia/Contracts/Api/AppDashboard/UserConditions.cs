/*
 * Holds an optional new-user flag; Newtonsoft.Json omits IsNewUser from output when it is null.
 */
using Newtonsoft.Json;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class UserConditions
    {
        public UserConditions(bool? isNewUser)
        {
            IsNewUser = isNewUser;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsNewUser { get; set; }
    }
}
