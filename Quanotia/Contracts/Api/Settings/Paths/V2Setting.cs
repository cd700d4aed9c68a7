/*
 * Value type that pairs a V2Section with a key string. Being a struct with setters, it is copied
 * on assignment, so changing a copy leaves the original unchanged.
 */
namespace Quanotia.Contracts.Api.Settings.Paths
{
    public struct V2Setting
    {
        public V2Setting(V2Section section, string key)
        {
            Section = section;
            Key = key;
        }

        public V2Section Section { get; set; }
        public string Key { get; set; }
    }
}
