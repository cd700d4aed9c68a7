namespace Quanotia.Contracts.Api.Settings.Paths
{
    /// <summary>
    /// Property names, after the band name, of the Ross (ES/ET) managed inverter settings that limit how
    /// fast power may change.
    /// </summary>
    public static class RossSettings
    {
        public const string PowerRateLimitGenerateKey = "PowerRateLimitGenerate";
        public const string Powerchangerate = "Powerchangerate";
    }
}
