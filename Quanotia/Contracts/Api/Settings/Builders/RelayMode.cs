namespace Quanotia.Contracts.Api.Settings.Builders
{
    /// <summary>
    /// This enum is exposed in the public API, any change to it is a breaking change.
    /// </summary>
    public enum RelayMode
    {
        /// <summary>
        /// The numbers match RelayModes below one for one, so casting between the two keeps the
        /// meaning.
        /// </summary>
        Schedule = 0,
        On = 1,
        Off = 2,
        SmartLoadControl = 3
    }

    // A second copy of Models.RelayModes, the fuller one (Auto, Display) that ScheduleBuilderHelper
    // uses: kept out of the build.
#if false
    /// <summary>
    /// Must keep the same numbers as RelayMode.
    /// </summary>
    public enum RelayModes
    {
        Schedule = 0,
        On = 1,
        Off = 2,
        SmartLoadControl = 3
    }
#endif
}
