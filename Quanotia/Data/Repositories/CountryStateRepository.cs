/*
 * Reads country and state rows from the product database through a DataHelper built from the
 * injected connection string. Each query maps rows into CountryStateDTO objects or plain country
 * names and returns them as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using NodaTime;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;

namespace Quanotia.Data.Repositories
{
    public class CountryStateRepository : ICountryStateRepository
    {
        private readonly IClock clock;
        private readonly IRbLogger rbLogger;
        private readonly DataHelper dataHelper;

        /// <summary>
        /// Builds the DataHelper from the provider's connection string and hands off to the private
        /// constructor. That constructor rejects a null logger or helper but accepts a null clock.
        /// </summary>
        public CountryStateRepository(
            IClock clock,
            IRbLogger rbLogger,
            ProductDbConnectionStringProvider connectionStringProvider)
            : this(clock, rbLogger, new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
        {
        }

        private CountryStateRepository(IClock clock, IRbLogger rbLogger, DataHelper dataHelper)
        {
            this.clock = clock;
            this.rbLogger = rbLogger ?? throw new ArgumentNullException(nameof(rbLogger));
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }

        public async Task<List<CountryStateDTO>> GetAllStates(string country)
        {
            // Reads every row in the table; with no ORDER BY, the order is whatever the database
            // returns.
            var queryResult = await this.dataHelper.QueryAllAsync<CountryStateInternal>(
                      $@"                    
                SELECT 
                    Id,
                    Country,
                    State
                FROM CountryStates").ConfigureAwait(false);

            return queryResult.Select(s => new CountryStateDTO(s.Id, s.Country, s.State)).ToList();
        }

        public async Task<List<CountryStateDTO>> GetStatesByCountry(string country)
        {
            // The country is bound as the @Country parameter instead of being spliced into the SQL
            // text, and a country with no rows yields an empty list.
            var queryResult = await this.dataHelper.QueryAsync<CountryStateInternal>(
                      $@"                    
                SELECT 
                    Id,
                    Country,
                    State
                FROM CountryStates WHERE country=@Country", new { @Country = country }).ConfigureAwait(false);

            return queryResult.Select(s => new CountryStateDTO(s.Id, s.Country, s.State)).ToList();
        }

        public async Task<List<string>> GetAllCountriesAsync()
        {
            // DISTINCT returns each country once, however many states it has.
            var queryResult = await this.dataHelper.QueryAllAsync<string>(
                $@"                    
                SELECT DISTINCT
                    Country
                FROM CountryStates").ConfigureAwait(false);

            return queryResult.ToList();
        }
    }
}
