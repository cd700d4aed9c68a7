/*
 * Contract for applying logical setting changes to a device named by serial number and device id,
 * returning a long, and for reading chosen logical settings back keyed by UniversalSettingId.
 */
using Quanotia.Public;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Contracts.Api.Settings
{
    public interface IAppSettingChangeService
    {
        Task<long> ApplyAsync(string serialNumber, string deviceId, string changeRequestId,
            IEnumerable<LogicalSettingsChangeRequestDto> changeRequest, CancellationToken cancellationToken);

        Task<IDictionary<UniversalSettingId, UniversalSettingValueDto>> GetLogicalSettingsAsync(string serialNumber,
            string deviceId, IEnumerable<UniversalSettingId> settings, CancellationToken cancellationToken);
    }
}
