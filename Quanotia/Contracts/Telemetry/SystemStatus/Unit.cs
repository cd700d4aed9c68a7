namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    /// <summary>
    /// Unit texts for status values that have no unit type of their own.
    /// </summary>
    public static class Unit
    {
        public const string None = "";
        public const string Percent = "%";
    }
}
