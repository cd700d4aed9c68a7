using Quanotia.Contracts.DeviceSettings;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Rows joined to ExplicitSettings carry its four state-of-charge limits, each null when the
    /// product has no explicit limit.
    /// </summary>
    internal abstract class ExplicitSettingsModel
    {
        public int? MinOnGridSoC0to100 { get; set; }
        public int? MaxOnGridSoC0to100 { get; set; }
        public int? MinOffGridSoC0to100 { get; set; }
        public int? MaxOffGridSoC0to100 { get; set; }

        public ExplicitSettings AsExplicitSettings() =>
            new ExplicitSettings(MinOnGridSoC0to100, MaxOnGridSoC0to100, MinOffGridSoC0to100, MaxOffGridSoC0to100);
    }
}
