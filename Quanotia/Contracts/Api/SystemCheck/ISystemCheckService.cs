/*
 * Contract for starting, cancelling and tracking system checks for a device serial number, each
 * check identified by a Guid. Progress comes back as SystemCheckProgressResponseDto, for one
 * check, the latest check of a device, all of one device's checks, or every check.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Quanotia.Contracts.Api.SystemCheck
{   
    public interface ISystemCheckService
    {
        Task CancelSystemCheckAsync(string serialNumber, System.Guid systemCheckId);
        Task<SystemCheckProgressResponseDto> GetSystemCheckProgressAsync(string serialNumber, System.Guid systemCheckId, CancellationToken token);
        Task<SystemCheckRequestResponseDto> StartSystemCheckAsync(string serialNumber, SystemCheckRequestDto request);
        Task<IEnumerable<SystemCheckProgressResponseDto>> GetAllSystemChecksForAsync(string serialNumber, CancellationToken token);
        Task<IEnumerable<SystemCheckProgressResponseDto>> GetAllSystemChecksAsync(CancellationToken token);
        Task<SystemCheckProgressResponseDto> GetLatestSystemCheckForAsync(string serialNumber, CancellationToken token);
    }
}
