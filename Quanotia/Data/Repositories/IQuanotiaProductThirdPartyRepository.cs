/*
 * Declares how third-party device details are read and how a product's consent flag is set by
 * serial number.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quanotia.Data.Models;

namespace Quanotia.Data.Repositories
{
    public interface IQuanotiaProductThirdPartyRepository
    {
        Task<IEnumerable<QuanotiaProductThirdPartyDetailDto>> GetQuanotiaThirdPartyDevicesAsync();
        /// <summary>
        /// Callers pass the desired consent value explicitly.
        /// </summary>
        Task UpdateConsentStatus(string serialNumber, bool desiredConsentStatus);
        Task<QuanotiaProductThirdPartyDetailDto> GetQuanotiaProductThirdPartyDetail(string serialNumber);
    }
}
