using System;

namespace Quanotia.Data
{
    /// <summary>
    /// One secret of an API client; stored secrets are read back with only their hint.
    /// </summary>
    public class ApiSecret
    {
        public string ApiId { get; set; }
        public string SecretId { get; set; }
        public string Name { get; set; }
        public string FullText { get; set; }
        public string Hint { get; set; }
        public DateTime? Expiry { get; set; }
    }
}
