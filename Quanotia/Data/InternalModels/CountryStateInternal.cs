namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// One row of CountryStates; Id identifies the state.
    /// </summary>
    internal class CountryStateInternal : StaticDataBaseModel
    {
        public string Country { get; set; }
        public string State { get; set; }
    }
}
