/*
 * Holds, for each product line, the setting ids used to find its voltage disturbance band
 * withstand setting. Each preset fills only one of the two ids and leaves the other null, so
 * callers must check which one is present. Each static property builds a new object every time it
 * is read.
 */
namespace Quanotia.Contracts.Product
{
    public class GridProfileSettingIds
    {
        /// <summary>
        /// GEN3 and Ross set only the VRT mode id. SI, below, sets only the enabled id.
        /// </summary>
        public static GridProfileSettingIds GEN3GridProfileSettingIds =>
            new GridProfileSettingIds(new VoltageDisturbanceBandWithstandSettingIds(enabledSettingId: null, vrtModeSettingId: "57cfc74f-80cb-4cd3-9fdc-f13a9661ea60"));

        public static GridProfileSettingIds SIGridProfileSettingIds =>
            new GridProfileSettingIds(new VoltageDisturbanceBandWithstandSettingIds(enabledSettingId: "5a76ce5b-0b82-4593-81b8-ba8d5aa0bdcd", vrtModeSettingId: null));

        public static GridProfileSettingIds RossGridProfileSettingIds =>
            new GridProfileSettingIds(new VoltageDisturbanceBandWithstandSettingIds(enabledSettingId: null, vrtModeSettingId: "1c93ef12-3773-423c-9b36-4683259ef559"));

        public GridProfileSettingIds(VoltageDisturbanceBandWithstandSettingIds voltageDisturbanceBandWithstand)
        {
            VoltageDisturbanceBandWithstand = voltageDisturbanceBandWithstand;
        }

        public VoltageDisturbanceBandWithstandSettingIds VoltageDisturbanceBandWithstand { get;}
    }

    public class VoltageDisturbanceBandWithstandSettingIds
    {
        /// <summary>
        /// Either id may be null, and nothing is checked here.
        /// </summary>
        public VoltageDisturbanceBandWithstandSettingIds(string enabledSettingId, string vrtModeSettingId)
        {
            EnabledSettingId = enabledSettingId;
            VrtModeSettingId = vrtModeSettingId;
        }
        public string EnabledSettingId { get; }
        public string VrtModeSettingId { get; }
    }
}
