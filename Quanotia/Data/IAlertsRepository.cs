/*
 * Contract for alert storage. It covers refreshing alerts, querying alerts and their actions with
 * shared query options, saving actions taken, paging alerts, ignore-listing a serial number with a
 * condition type, and reading alert definitions and error descriptions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quanotia.Data.Models;

namespace Quanotia.Data
{
    public interface IAlertsRepository
    {
        Task UpdateAlertsAsync();
        Task<List<AlertActionModel>> GetAlertsYearningForActionAsync(AlertActionQueryOptions options);
        Task<List<AlertActionModel>> GetAlertsActionsAsync(AlertActionQueryOptions options);
        Task SaveActionsTakenAsync(IEnumerable<ActionTakenModel> actionsTaken);
        Task<List<AlertModel>> GetAlertsAsync(int pageI, int pageSize);
        Task AddToIgnorelistAsync(string serialNumber, string monitorConditionType, string comment);
        Task<List<AlertDefinitionModel>> GetAlertDefinitions();
        Task<ErrorDescription> GetErrorDescripton(string errorCondition);
    }
}
