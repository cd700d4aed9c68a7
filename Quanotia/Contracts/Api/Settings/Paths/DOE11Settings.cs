namespace Quanotia.Contracts.Api.Settings.Paths
{
    /// <summary>
    /// Property names, after the band name, of the DOE 1.1 managed inverter settings that limit how
    /// fast power may change.
    /// </summary>
    public static class DOE11Settings
    {
        public const string PowerRateLimitGenerateKey = "PowerRateLimitGenerate";
        public const string Powerchangerate = "Powerchangerate";
    }
}
