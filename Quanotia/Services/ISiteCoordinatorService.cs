/*
 * Declares asynchronous reads of site coordinator data, by serial number or by site, plus writes
 * that set a site role and store a coordinator configuration.
 */
using System.Threading.Tasks;
using Quanotia.Data;
using Quanotia.Data.Models;
using System.Collections.Generic;

namespace Quanotia.Services
{
    public interface ISiteCoordinatorService
    {
        Task<List<SiteCoordinatorData>> GetSiteCoordinatorDataAsync(string serialNumber, string loggedInUserId);
        Task<List<SiteCoordinatorData>> GetSiteCoordinatorDataBySiteAsync(string siteId, string loggedInUserId);
        Task SetSiteRoleBySerialNumberAsync(string loggedInUserId, string serialNumber);
        /// <summary>
        /// Unlike the other members, this takes no user ID.
        /// </summary>
        Task<SiteCoordinatorConfiguration> SetCoordinatorDataAsync(SiteCoordinatorConfiguration siteData);
    }
}
