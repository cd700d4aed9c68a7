namespace Quanotia.Contracts.Api.Settings.Builders
{
    /// <summary>
    /// This enum is exposed in the public API, any change to it is a breaking change.
    /// </summary>
    public enum RelayMode
    {
        /// <summary>
        /// The numbers match Models.RelayModes one for one, so casting between the two keeps the
        /// meaning.
        /// </summary>
        Schedule = 0,
        On = 1,
        Off = 2,
        SmartLoadControl = 3
    }
}
