/*
 * Declares the asynchronous schedule operations: creating schedules by site, coordinator or serial
 * number, deleting them, reading them in V1 or serial-number form, and changing a schedule's end
 * time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Public.Api.Schedule;

namespace Quanotia.Data.Repositories
{
    public interface IScheduleRepository
    {
        /// <summary>
        /// Returns the new schedule's identifier as a Guid; the Trusted overload below adds an
        /// isNetworkLevel flag.
        /// </summary>
        Task<Guid> CreateScheduleOnCoordinatorAsync(string userId, CreateScheduleRequestDto req);

        Task<Guid> CreateScheduleOnCoordinatorTrustedAsync(string userId, CreateScheduleRequestDto req,
            bool isNetworkLevel = false);

        Task<Guid> CreateScheduleAsync(string userId, CreateScheduleRequestDto req);

        /// <summary>
        /// isNetworkLevel defaults to false, so callers that omit it pass false.
        /// </summary>
        Task<Guid> CreateScheduleTrustedAsync(string userId, CreateScheduleRequestDto req,
            bool isNetworkLevel = false);
        Task<Guid> CreateScheduleBySerialNumberAsync(string userId, CreateScheduleRequestBySerialNumberDto request);
        /// <summary>
        /// Takes the serial number separately and accepts any ICreateScheduleRequestDto
        /// implementation, unlike the overload above, which takes the concrete by-serial-number
        /// request type.
        /// </summary>
        Task<Guid> CreateScheduleBySerialNumberTrustedAsync(string userId, string serialNumber, ICreateScheduleRequestDto req,
            bool isNetworkLevel = false);
        /// <summary>
        /// Site-based deletion identifies the schedule by Guid, whereas the serial-number variants
        /// take it as a string.
        /// </summary>
        Task DeleteScheduleAsync(string userId, string publicSiteId, Guid scheduleId);
        Task DeleteScheduleBySnAsync(string userId, string serialNumber, string scheduleId);

        /// <summary>
        /// Full WRITE permissions check then deletes an equivalent of the schedule and audit action for the
        /// latest schedule (handles both pending and committed, i.e. close)
        /// </summary>
        Task DeleteScheduleBySnTrustedAsync(string userId, string serialNumber, string scheduleId);

        Task<ScheduleDto> GetV1ScheduleAsync(string userId, string publicSiteId, Guid scheduleId);

        /// <summary>
        /// Returns schedules and daily schedules as a two-part tuple.
        /// </summary>
        Task<(IEnumerable<ScheduleDto>, IEnumerable<DailyScheduleDto>)> GetV1SchedulesForSiteOriginalPrimaryAsync(string userId, string publicSiteId, bool includeStale);

        Task<(IEnumerable<ScheduleSnDto>, IEnumerable<DailyScheduleSnDto>)> GetSchedulesBySnAsync(string userId,
            string serialNumber);
        Task<IList<PowerModeSchedule>> GetAllPowerModeSchedulesForSerialNumberTrustedAsync(string serialNumber);

        /// <summary>
        /// Force setting a device published schedule, i.e. can set in the past
        /// </summary>
        Task UpdateScheduleEndTimeAsync(string userId, string serialNumber, string scheduleId, DateTime endTimeUtc);
        /// <summary>
        /// Unlike the overload above, takes no user id.
        /// </summary>
        Task UpdateScheduleEndTimeTrustedAsync(string serialNumber, string scheduleId, DateTime endTimeUtc);
    }
}
