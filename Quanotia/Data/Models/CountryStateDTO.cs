namespace Quanotia.Data.Models
{
    /// <summary>
    /// Encapsulates state for a country.
    /// </summary>
    public class CountryStateDTO
    {
        /// <summary>
        /// Immutable lookup row; Id identifies the state, not the country.
        /// </summary>
        public CountryStateDTO(int id, string country, string state)
        {
            Id = id;
            Country = country;
            State = state;
        }

        /// <summary>
        /// Id of the state.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// The country.
        /// </summary>
        public string Country { get; }

        /// <summary>
        /// State, province or territory.
        /// </summary>
        public string State { get; }
    }
}
