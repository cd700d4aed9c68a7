/*
 * Contract for listing all countries and for reading a country's states through two methods with
 * the same signature.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quanotia.Data.Models;

namespace Quanotia.Data.Repositories
{
    public interface ICountryStateRepository
    {
        Task<List<CountryStateDTO>> GetAllStates(string country);
        Task<List<CountryStateDTO>> GetStatesByCountry(string country);
        Task<List<string>> GetAllCountriesAsync();
    }
}
