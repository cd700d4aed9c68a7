/*
 * Reads lookup data from the product database: hardware models joined with their families, and the
 * names of subscription states. All three constructors lead to the one taking a DataHelper,
 * building it from a connection string when one is given, and each query runs through that helper
 * and returns its rows as a list.
 */
using Dapper;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.Data.Repositories
{
    public class UtilsRepository : IUtilsRepository
    {
        private readonly IRbLogger logger;
        private readonly DataHelper dataHelper;

        public UtilsRepository(IRbLogger rbLogger, ProductDbConnectionStringProvider connectionStringProvider) 
            : this(rbLogger, new DataHelper(rbLogger, connectionStringProvider.ConnectionString)) { }

        public UtilsRepository(IRbLogger logger, string productDbConnectionString)
            : this(logger, new DataHelper(logger, productDbConnectionString)) { }

        /// <summary>
        /// Throws ArgumentNullException if either dependency is null, so the query methods use the
        /// fields without checks.
        /// </summary>
        public UtilsRepository(IRbLogger logger, DataHelper dataHelper)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }

        public async Task<List<HardwareModelAndFamilyDto>> QueryHardwareModels()
        {

            // An inner JOIN, so a model whose HardwareFamilyId has no matching family row is left
            // out; the family name is aliased so it does not clash with the model's own Name, and
            // ORDER BY Id resolves to the selected hwm.Id.
            IEnumerable<HardwareModelAndFamilyDto> data = await dataHelper.QueryAllAsync<HardwareModelAndFamilyDto>(@"
                SELECT 
                    hwm.Id, 
                    hwm.HardwareFamilyId,
                    hwm.[Name],
                    hwm.DisplayName,
                    hwm.IsGridTie,
                    hwf.[Name] AS HardwareFamilyName,
                    hwf.DisplayInLargeInstaller,
                    hwf.MarketingDisplayName,
                    hwf.MarketingShortCode
                FROM dbo.HardwareModel hwm
                JOIN dbo.HardwareFamily hwf
                  ON hwf.Id = hwm.HardwareFamilyId
                ORDER BY Id ").ConfigureAwait(false);

            return data.ToList();
        }

        public async Task<List<string>> QuerySubscriptionStates()
        {

            // Has no ORDER BY, so the list keeps whatever order the database returns.
            IEnumerable<string> states = await dataHelper.QueryAllAsync<string>(@"select [State] from dbo.SubscriptionState;").ConfigureAwait(false);

            return states.ToList();
        }
    }
}
