using System.Collections.Generic;

namespace Quanotia.Data
{
    /// <summary>
    /// A user's API client and its secrets, as the API user and secret tables hold them.
    /// </summary>
    public class ApiAccess
    {
        public string UserId { get; set; }
        public string ClientName { get; set; }
        public string ClientId { get; set; }
        public List<ApiSecret> Secrets { get; set; } = new List<ApiSecret>();
    }
}
