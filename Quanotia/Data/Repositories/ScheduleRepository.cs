/*
 * Manages inverter power-mode schedules. Each change loads the device's settings through
 * specificationRepository, edits them in memory with a settings builder, and sends the result as a
 * patch to Azure IoT Hub or Tuya, chosen by the Device row's CloudPlatformName. A matching row in
 * the InverterSchedule table is then inserted, soft-deleted or given a new end time through
 * Dapper. Public entry points come in pairs. The plain variants check the user's access by site or
 * by serial number, and the Trusted variants skip that check. Both lead into shared internal
 * methods. Reads are built only from the device's desired settings, never from InverterSchedule.
 */
using Dapper;
using NodaTime;
using NodaTime.TimeZones;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.Api.Settings.Readers;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.ViewModels;
using Quanotia.Data.Services;
using Quanotia.Extensions.Logging;
using Quanotia.Public.Api.Schedule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Apart from the hour threshold set once in the constructor, the instance holds only injected
    /// services, so every call works from settings freshly loaded for that call.
    /// </summary>
    public class ScheduleRepository : IScheduleRepository
    {
        /// <summary>
        /// Hub service for CloudPlatformType.Azure, resolved once in the private constructor;
        /// UpdateDesiredPropertiesAsync uses it for every device whose platform name is not the
        /// Tuya name.
        /// </summary>
        private readonly IDeviceTwinUpdateService dtService;
		/// <summary>
		/// Tuya counterpart, used only when the Device row's CloudPlatformName equals
		/// CloudPlatformType.Tuya.ToString().
		/// </summary>
		private readonly IDeviceTwinUpdateService tuyaService;
        private readonly IHubServiceNetFactory hubServiceNetFactory;
        private readonly ISpecificationRepository specificationRepository;
        private readonly ISiteRepository siteRepository;
        /// <summary>
        /// Runs every SQL statement in this class; the first constructor builds it from the product
        /// database connection string, the second takes it ready-made.
        /// </summary>
        private readonly DataHelper dataHelper;
        private readonly IRbLogger rbLogger;
        private readonly IClock clock;

        /// <summary>
        /// Hour count from SchedulesRemoveOlderThanHours, read once at construction and handed to
        /// builder.AddPowerModeSchedule on every schedule creation.
        /// </summary>
        private int removeOlderThan;

		/// <summary>
		/// Convenience constructor: wraps the connection string in a new DataHelper sharing the
		/// same logger, then delegates with every other argument unchanged.
		/// </summary>
		public ScheduleRepository(
			IHubServiceNetFactory hubServiceNetFactory,
			IRbLogger rbLogger,
			ProductDbConnectionStringProvider connectionStringProvider,
			ScheduleRepositorySettings scheduleRepositorySettings,
			IClock clock,
			ISpecificationRepository specificationRepository,
			ISiteRepository siteRepository)
			// ReSharper disable once IntroduceOptionalParameters.Global
			: this(hubServiceNetFactory, rbLogger, new DataHelper(rbLogger, connectionStringProvider.ConnectionString), scheduleRepositorySettings, clock, specificationRepository, siteRepository) { }

		/// <summary>
		/// The chained private constructor runs first, so factory, specification repository and
		/// data helper are null-checked and both hub services resolved before the body assigns the
		/// rest; a null clock or siteRepository throws ArgumentNullException.
		/// </summary>
		public ScheduleRepository(
			IHubServiceNetFactory hubServiceNetFactory,
			IRbLogger rbLogger,
			DataHelper dataHelper,
			ScheduleRepositorySettings scheduleRepositorySettings,
			IClock clock,
			ISpecificationRepository specificationRepository,
			ISiteRepository siteRepository)
			: this(hubServiceNetFactory, specificationRepository, dataHelper)
		{
			this.removeOlderThan = scheduleRepositorySettings.SchedulesRemoveOlderThanHours;
			this.rbLogger = rbLogger;
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.siteRepository = siteRepository ?? throw new ArgumentNullException(nameof(siteRepository));
        }

		/// <summary>
		/// hubServiceNetFactory must be assigned before the two GetHubService calls at the end,
		/// which read it through the field.
		/// </summary>
		private ScheduleRepository(IHubServiceNetFactory hubServiceNetFactory, ISpecificationRepository specificationRepository, DataHelper dataHelper)
		{
			this.hubServiceNetFactory = hubServiceNetFactory ?? throw new ArgumentNullException(nameof(hubServiceNetFactory));
			this.specificationRepository = specificationRepository ?? throw new ArgumentNullException(nameof(specificationRepository));
			this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
			this.dtService = this.hubServiceNetFactory.GetHubService(CloudPlatformType.Azure);
            this.tuyaService = this.hubServiceNetFactory.GetHubService(CloudPlatformType.Tuya);
        }

		/// <summary>
		/// Site-based delete: the user must pass the access check on the site's original primary
		/// serial number, and the Guid is turned into its string form, which is then compared with
		/// == against the ids stored in device settings.
		/// </summary>
		public async Task DeleteScheduleAsync(string userId, string siteId, Guid scheduleId)
        {
            var serialNumber = await this.EnsureAccessAndGetOriginalPrimarySerialNumber(userId, siteId).ConfigureAwait(false);
            await DeleteScheduleBySnInternalAsync(userId, serialNumber, scheduleId.ToString()).ConfigureAwait(false);
        }

        /// <summary>
        /// EnsureAccessAsync throws UnauthorizedAccessException unless the user's allowed serial
        /// numbers include an active installation of this serial number.
        /// </summary>
        public async Task DeleteScheduleBySnAsync(string userId, string serialNumber, string scheduleId)
        {
			await this.EnsureAccessAsync(userId, serialNumber).ConfigureAwait(false);
            await DeleteScheduleBySnInternalAsync(userId, serialNumber, scheduleId).ConfigureAwait(false);
        }

        /// <summary>
        /// Performs no access check; userId is only recorded as DeletedById on the InverterSchedule
        /// row.
        /// </summary>
        public async Task DeleteScheduleBySnTrustedAsync(string userId, string serialNumber, string scheduleId)
        {
            await DeleteScheduleBySnInternalAsync(userId, serialNumber, scheduleId).ConfigureAwait(false);
        }

        /// <summary>
        /// Order is: validate id, load settings, confirm the schedule exists, remove it in the
        /// builder, push the patch, then soft-delete the database row. If the database step fails,
        /// the device change has already been sent and is not undone.
        /// </summary>
        internal async Task DeleteScheduleBySnInternalAsync(string userId, string serialNumber, string scheduleId)
        {
            if (String.IsNullOrEmpty(scheduleId))
            {
                throw new System.Collections.Generic.KeyNotFoundException("Schedule with no id could not be found");
            }

            // Settings are loaded by serial number with no user check, so every public caller does
            // its access check before reaching this point.
            DeviceInfoAndSettings mega = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(serialNumber).ConfigureAwait(false);

            ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(mega, clock);

            var reader = builder.SettingsReader;

            // Only absolute schedules, the first tuple item, are searched; an id belonging to a
            // daily schedule gets KeyNotFoundException here.
            var (schedules, _) = reader.GetDesiredPowerModeSchedules();
            var exists = schedules.Any(x => x.Id == scheduleId);
            if (!exists)
            {
                throw new System.Collections.Generic.KeyNotFoundException("Schedule could not be found");
            }

            // Changes only the builder's in-memory state; nothing reaches the device until the
            // patch is sent below.
            builder.RemoveSchedule(scheduleId);

			// Throws KeyNotFoundException when no Device row exists; at that point the builder
			// change is dropped and nothing has been sent.
			var (deviceTableId, azureDeviceId, cloudPlatformName) = await GetDeviceIdFromSerialNumber(serialNumber).ConfigureAwait(false);

			// Plain string comparison with the enum name; any other platform name, including null,
			// goes to the Azure path.
			if (cloudPlatformName == CloudPlatformType.Tuya.ToString())
				await UpdateDesiredPropertiesToTuyaAsync(azureDeviceId, builder).ConfigureAwait(false);
			else
				await UpdateDesiredPropertiesAsync(azureDeviceId, builder).ConfigureAwait(false);

			// A failure here is logged with the base exception message and swallowed, so the
			// caller sees success; a row count other than one is logged separately inside
			// DeleteScheduleTrustedAsync.
			try
            {
                await DeleteScheduleTrustedAsync(userId, serialNumber, scheduleId, "API").ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var msg = $"Failed to update schedule {scheduleId}/{userId}/{serialNumber}: {ex.GetBaseException().Message}";
                this.rbLogger.TrackTrace(msg, LogSeverityLevel.Error);
            }
        }

        /// <summary>
        /// Resolves the target through siteRepository's primary product lookup for this user, not
        /// the Site.OriginalPrimarySN column; isNetworkLevel stays false.
        /// </summary>
        public async Task<Guid> CreateScheduleOnCoordinatorAsync(string userId, CreateScheduleRequestDto req)
        {
            var serialNumber = await this.siteRepository.GetPrimaryProductForSiteAsync(userId, req.SiteId).ConfigureAwait(false);
            var scheduleId = await this.CreateScheduleBySerialNumberTrustedAsync(userId, serialNumber, req).ConfigureAwait(false);
            return scheduleId;
        }

        /// <summary>
        /// Same lookup without a user; isNetworkLevel is passed through and decides the stored
        /// priority.
        /// </summary>
        public async Task<Guid> CreateScheduleOnCoordinatorTrustedAsync(string userId, CreateScheduleRequestDto req, bool isNetworkLevel = false)
        {
            var serialNumber = await this.siteRepository.GetPrimaryProductForSiteTrustedAsync(req.SiteId).ConfigureAwait(false);
            var scheduleId = await this.CreateScheduleBySerialNumberTrustedAsync(userId, serialNumber, req, isNetworkLevel).ConfigureAwait(false);
            return scheduleId;

        }

        /// <summary>
        /// Targets the site's OriginalPrimarySN, and only when the user is allowed that serial
        /// number and it is still installed at the site.
        /// </summary>
        public async Task<Guid> CreateScheduleAsync(string userId, CreateScheduleRequestDto req)
        {
            var serialNumber = await this.EnsureAccessAndGetOriginalPrimarySerialNumber(userId, req.SiteId).ConfigureAwait(false);
            var scheduleId = await this.CreateScheduleBySerialNumberTrustedAsync(userId, serialNumber, req).ConfigureAwait(false);
            return scheduleId;
        }

        /// <summary>
        /// Reads OriginalPrimarySN straight from the Site table, with no user or installation
        /// filter.
        /// </summary>
        public async Task<Guid> CreateScheduleTrustedAsync(string userId, CreateScheduleRequestDto req, bool isNetworkLevel = false)
        {
            var serialNumber = await this.GetOriginalPrimarySerialNumberTrusted(req.SiteId).ConfigureAwait(false);
            return await this.CreateScheduleBySerialNumberTrustedAsync(userId, serialNumber, req, isNetworkLevel).ConfigureAwait(false);
        }

        /// <summary>
        /// The request object also serves as the ICreateScheduleRequestDto passed on.
        /// </summary>
        public async Task<Guid> CreateScheduleBySerialNumberAsync(string userId, CreateScheduleRequestBySerialNumberDto req)
        {
            await this.EnsureAccessAsync(userId, req.SerialNumber).ConfigureAwait(false);
            return await this.CreateScheduleBySerialNumberTrustedAsync(userId, req.SerialNumber, req).ConfigureAwait(false);
        }

        /// <summary>
        /// Order is: validate and map the mode, create the id, resolve the device, load settings,
        /// add the schedule in the builder, insert the database row, then push the patch. If the
        /// insert fails, the exception is rethrown before any patch, so the device never gets a
        /// schedule without a row. If the patch fails after the insert, the row stays.
        /// </summary>
        public async Task<Guid> CreateScheduleBySerialNumberTrustedAsync(string userId, string serialNumber, ICreateScheduleRequestDto req, bool isNetworkLevel = false)
        {
            // Only the mode is checked here; StartTimeUtc and Duration are read with .Value below,
            // and a missing value there throws InvalidOperationException.
            if (!req.DesiredMode.InverterMode.HasValue)
            {
                throw new ArgumentException("Power mode cannot be null");
            }

            // Throws ArgumentException for the public Default and Unknown values, which cannot be
            // scheduled.
            var mode = MapPublic(req.DesiredMode.InverterMode.Value);
            // The same Guid becomes the device schedule id, in string form, and the database
            // ScheduleId, which is what links the two.
            var scheduleId = Guid.NewGuid();

            var (_, azureDeviceId, cloudPlatformName) = await GetDeviceIdFromSerialNumber(serialNumber).ConfigureAwait(false);
            if (azureDeviceId == null)
            {
                throw new KeyNotFoundException($"Unable to find device for the serial number {serialNumber}");
            }

            DeviceInfoAndSettings mega = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(serialNumber).ConfigureAwait(false);
            ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(mega, clock);

            // A missing watt argument becomes 0; for example, ChargeBattery with no
            // ArgumentInWatts yields InverterModePair(ChargeBattery, 0).
            var powerModeSchedule = new PowerModeSchedule(scheduleId.ToString(), req.StartTimeUtc.Value, req.Duration.Value, new InverterModePair(mode, req.DesiredMode.ArgumentInWatts.GetValueOrDefault()));
            builder.AddPowerModeSchedule(powerModeSchedule, this.removeOlderThan);

			try
            {
                // Priority is 21 when isNetworkLevel is true; otherwise it is Item2 of
                // GetSchedulePriority, taken after the new schedule was added. The end time is
                // start plus duration, for example 09:00 plus 90 minutes gives 10:30. The three
                // daily-schedule fields are null because this is an absolute schedule.
                var scheduleInfo = new ScheduleInfoDto(isNetworkLevel ? 21 : builder.GetSchedulePriority().Item2, req.StartTimeUtc, req.StartTimeUtc + req.Duration, null, null, null, MapInverterToSchedule(req.DesiredMode.InverterMode.Value), req.DesiredMode.ArgumentInWatts.GetValueOrDefault());

                // No IANA time zone is stored for absolute schedules, and the channel is recorded
                // as "API".
                await SaveScheduleTrustedAsync(userId, serialNumber, scheduleId, scheduleInfo, null, req.UserNotes, "API").ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var msg = $"Failed to insert schedule for '{scheduleId}': {ex.GetBaseException().Message}";
                this.rbLogger.TrackTrace(msg, LogSeverityLevel.Error);
                throw;
            }

			// Same platform branch as delete and end-time update, placed last so the twin's
			// timestamped reply follows every other write.
			if (cloudPlatformName == CloudPlatformType.Tuya.ToString())
				await UpdateDesiredPropertiesToTuyaAsync(azureDeviceId, builder).ConfigureAwait(false);
			else
                // WARNING: Azure IoT Hub must be the 3rd action always since it sends back a desired property reported containing the timestamp, so any subsequent (or concurrent) updates at the Primary level would not be saved
                await UpdateDesiredPropertiesAsync(azureDeviceId, builder).ConfigureAwait(false);

            // The returned id is the one now present in both the device settings and
            // InverterSchedule.
            return scheduleId;
        }

        // Note: if adding extra mode/action -> check SchedulingRuleprocessor dependency as it depends on the enum order. Everything would break the same way as it did in the past.
        private static InverterModeValue MapPublic(InverterModeValuePublic inverterMode)
        {
            // Covers the twelve schedulable public modes; Default, Unknown and any unnamed value
            // fall out of the switch to the ArgumentException below.
            switch (inverterMode)
            {
                case InverterModeValuePublic.Auto:
                    return InverterModeValue.Auto;
                case InverterModeValuePublic.ChargeBattery:
                    return InverterModeValue.ChargeBattery;
                case InverterModeValuePublic.DischargeBattery:
                    return InverterModeValue.DischargeBattery;
                case InverterModeValuePublic.ExportPower:
                    return InverterModeValue.ExportPower;
                case InverterModeValuePublic.ImportPower:
                    return InverterModeValue.ImportPower;
                case InverterModeValuePublic.Conserve:
                    return InverterModeValue.Conserve;
                case InverterModeValuePublic.Offgrid:
                    return InverterModeValue.Offgrid;
                case InverterModeValuePublic.Hibernate:
                    return InverterModeValue.Hibernate;
                case InverterModeValuePublic.BuyPower:
                    return InverterModeValue.BuyPower;
                case InverterModeValuePublic.SellPower:
                    return InverterModeValue.SellPower;
                case InverterModeValuePublic.ForceChargeBattery:
                    return InverterModeValue.ForceChargeBattery;
                case InverterModeValuePublic.ForceDischargeBattery:
                    return InverterModeValue.ForceDischargeBattery;
            }
            throw new ArgumentException("Invalid powermode for schedules. Supported modes: Auto, BuyPower, ChargeBattery, Conserve, DischargeBattery, ExportPower, ForceChargeBattery, ForceDischargeBattery, Hibernate, ImportPower, Offgrid, SellPower.");
        }

        // Note: if adding extra mode/action -> check SchedulingRuleprocessor dependency as it depends on the enum order. Everything would break the same way as it did in the past.
        private static InverterModeValuePublic MapPublic(InverterModeValue inverterMode)
        {
            // Reverse mapping covers fourteen values, adding Default and Unknown, so schedules
            // read back with those modes map instead of throwing; any other value throws
            // NotImplementedException.
            switch (inverterMode)
            {
                case InverterModeValue.Default:
                    return InverterModeValuePublic.Default;
                case InverterModeValue.Auto:
                    return InverterModeValuePublic.Auto;
                case InverterModeValue.ChargeBattery:
                    return InverterModeValuePublic.ChargeBattery;
                case InverterModeValue.DischargeBattery:
                    return InverterModeValuePublic.DischargeBattery;
                case InverterModeValue.ExportPower:
                    return InverterModeValuePublic.ExportPower;
                case InverterModeValue.ImportPower:
                    return InverterModeValuePublic.ImportPower;
                case InverterModeValue.Conserve:
                    return InverterModeValuePublic.Conserve;
                case InverterModeValue.Offgrid:
                    return InverterModeValuePublic.Offgrid;
                case InverterModeValue.Hibernate:
                    return InverterModeValuePublic.Hibernate;
                case InverterModeValue.BuyPower:
                    return InverterModeValuePublic.BuyPower;
                case InverterModeValue.SellPower:
                    return InverterModeValuePublic.SellPower;
                case InverterModeValue.ForceChargeBattery:
                    return InverterModeValuePublic.ForceChargeBattery;
                case InverterModeValue.ForceDischargeBattery:
                    return InverterModeValuePublic.ForceDischargeBattery;
                case InverterModeValue.Unknown:
                    return InverterModeValuePublic.Unknown;
                default:
                    throw new NotImplementedException($"Unknown mode '{inverterMode}'");
            }
        }
        
        /// <summary>
        /// Access-checked lookup among absolute schedules only; ids are compared as Guids after
        /// TryParse, so the case of the stored string does not matter.
        /// </summary>
        public async Task<ScheduleDto> GetV1ScheduleAsync(string userId, string siteId, Guid scheduleId)
        {
            var (absoluteSchedules, _) = await this.GetAllSchedulesForSiteOriginalPrimary(userId, siteId).ConfigureAwait(false);
            var matchingSchedule = absoluteSchedules.FirstOrDefault(x => x.ScheduleId == scheduleId);
            var schedule = matchingSchedule ?? throw new KeyNotFoundException("Schedule not found");
            return schedule;
        }

        /// <summary>
        /// Returns both lists; the staleness filter touches only absolute schedules, never daily
        /// ones.
        /// </summary>
        public async Task<(IEnumerable<ScheduleDto>, IEnumerable<DailyScheduleDto>)> GetV1SchedulesForSiteOriginalPrimaryAsync(string userId, string siteId, bool includeStale)
        {
            var (schedules, dailySchedules) = await this.GetAllSchedulesForSiteOriginalPrimary(userId, siteId).ConfigureAwait(false);
            if (!includeStale)
            {
                var nowUtc = DateTime.UtcNow;
                // A schedule starting at 10:00 for 2 hours ends at 12:00; at 12:30 it is dropped
                // and at 11:59 it is kept. Because the comparison is strict, an end exactly equal
                // to now is also dropped.
                schedules = schedules.Where(x => x.StartTimeUtc + x.Duration > nowUtc);
            }
            return (schedules, dailySchedules);
        }

        public async Task<(IEnumerable<ScheduleSnDto>, IEnumerable<DailyScheduleSnDto>)> GetSchedulesBySnAsync(string userId, string serialNumber)
        {
            await this.EnsureAccessAsync(userId, serialNumber).ConfigureAwait(false);

            var publicSiteId = await GetPublicSiteIdAsync(serialNumber).ConfigureAwait(false);
            // A serial number with no active installation yields two empty lists rather than an
            // exception.
            if (publicSiteId == null)
            {
                return (Enumerable.Empty<ScheduleSnDto>(), Enumerable.Empty<DailyScheduleSnDto>());
            }

            var (schedules, dailySchedules) = await this.GetAllPowerModeSchedulesForSerialNumberTrustedAsync(serialNumber, publicSiteId).ConfigureAwait(false);

            // Lazy projections that add the serial number; UserNotes is always null because the
            // ScheduleDto values are built from device settings with no notes.
            return (schedules.Select(s => new ScheduleSnDto(s.ScheduleId, s.SiteId, serialNumber, s.UserNotes, s.StartTimeUtc, s.Duration, s.DesiredMode)), dailySchedules.Select(s => new DailyScheduleSnDto(serialNumber, s.StartTime, s.Duration, s.DaysActive, s.TimezoneIANA, s.DesiredMode)));
        }

        /// <summary>
        /// Returns the public SystemId of the site holding the active installation
        /// (InstallationEndDate null) of this serial number, or null when there is none.
        /// </summary>
        private async Task<string> GetPublicSiteIdAsync(string serialNumber)
        {
            const string Query = @"SELECT s.SystemId
              FROM dbo.QuanotiaProductInstallations i
			  join dbo.site s on i.SiteId = s.Id
              where i.InstallationEndDate is null
              and i.QuanotiaProductSn = @SerialNumber
            ";

            var publicSiteId = await this.dataHelper.QuerySingleOrDefaultAsync<string>(Query, new { SerialNumber = serialNumber }).ConfigureAwait(false);

            return publicSiteId;
        }

        /// <summary>
        /// Returns the settings library's raw schedule objects with no access check and no id
        /// filtering; it needs only a reader, not a builder.
        /// </summary>
        public async Task<IList<Quanotia.Contracts.Api.Settings.PowerModeSchedule>> GetAllPowerModeSchedulesForSerialNumberTrustedAsync(string serialNumber)
        {
            DeviceInfoAndSettings mega = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(serialNumber).ConfigureAwait(false);
            ICommonSettingsReader reader = SettingsReaderProvider.Get(mega);
            var (absoluteSchedules, _) = reader.GetDesiredPowerModeSchedules();
            return absoluteSchedules;
        }

        // legacy api, don't touch
        public async Task UpdateScheduleEndTimeAsync(string userId, string serialNumber, string scheduleId, DateTime endTimeUtc)
        {
            // Only userId is checked here; because it is non-empty, the internal method then runs
            // the access check.
            if (string.IsNullOrEmpty(userId))
            {
                throw new ApplicationException("Missing user id");
            }

            // legacy api, don't touch
            await this.UpdateScheduleEndTimeInternalAsync(userId, serialNumber, scheduleId, endTimeUtc).ConfigureAwait(false);
        }

        /// <summary>
        /// A null userId makes the internal method skip EnsureAccessAsync entirely.
        /// </summary>
        public async Task UpdateScheduleEndTimeTrustedAsync(string serialNumber, string scheduleId, DateTime endTimeUtc)
        {
            await this.UpdateScheduleEndTimeInternalAsync(null, serialNumber, scheduleId, endTimeUtc).ConfigureAwait(false);
        }

        /// <summary>
        /// A null or empty userId skips the access check. Order is: validate, check access, load
        /// settings, confirm the schedule exists, update the builder, push the patch, then update
        /// EndAtUtc in the database.
        /// </summary>
        protected async Task UpdateScheduleEndTimeInternalAsync(string userId, string serialNumber, string scheduleId, DateTime endTimeUtc)
        {

            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ApplicationException("Missing serial number");
            }

            // Only null is rejected here; an empty id reaches the existence check below and
            // normally fails there with KeyNotFoundException.
            if (null == scheduleId)
            {
                throw new ApplicationException("Missing schedule Id");
            }

            if (!string.IsNullOrEmpty(userId))
			{
				await this.EnsureAccessAsync(userId, serialNumber).ConfigureAwait(false);
			}

            DeviceInfoAndSettings mega = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(serialNumber).ConfigureAwait(false);

            ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(mega, clock);

            var reader = builder.SettingsReader;

            var (schedules, _) = reader.GetDesiredPowerModeSchedules();
            var exists = schedules.Any(x => x.Id == scheduleId);
            if (!exists)
            {
                throw new System.Collections.Generic.KeyNotFoundException("Schedule could not be found");
            }

            // Changes only the builder; the patch below carries the new end time to the device.
            builder.UpdateScheduleEndTime(scheduleId, endTimeUtc);

            var (deviceTableId, azureDeviceId, cloudPlatformName) = await GetDeviceIdFromSerialNumber(serialNumber).ConfigureAwait(false);

            if (cloudPlatformName == CloudPlatformType.Tuya.ToString())
                await UpdateDesiredPropertiesToTuyaAsync(azureDeviceId, builder).ConfigureAwait(false);
            else
                await UpdateDesiredPropertiesAsync(azureDeviceId, builder).ConfigureAwait(false);

            // As with delete, a database failure is logged and not rethrown, after the device has
            // already been updated; the affected row count is not checked.
            try
            {
                var updateQuery = @"
                    UPDATE InverterSchedule
                    SET EndAtUtc = @WhenUtc
                    WHERE scheduleId = @ScheduleId
                    AND SerialNumber = @SerialNumber";

                var updateWheres = new { scheduleId, serialNumber, WhenUtc = endTimeUtc };
                await this.dataHelper.ExecuteAsync(updateQuery, updateWheres).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                var msg = $"Failed to update schedule {scheduleId}/{userId}/{serialNumber}: {ex.GetBaseException().Message}";
                this.rbLogger.TrackTrace(msg, LogSeverityLevel.Error);
            }
        }

        /// <summary>
        /// Wraps Item1 of the builder's patch in the Azure twin desired-properties envelope; for
        /// example, settings {"a":1} become {"properties": {"desired": {"settings": {"a":1} }}}.
        /// Item2 is not used.
        /// </summary>
        private async Task UpdateDesiredPropertiesAsync(string azureDeviceId, ICommonSettingsBuilder builder)
        {
            var fullPatch = "{\"properties\": {\"desired\": {\"settings\": " + builder.ToPatchString().Item1 + " }}}";

            // Sends back a desired property reported containing the timestamp, do this last to avoid
            // concurrent writes losing information. This is a Twin nuance.
            await this.dtService.UpdateDesiredPropertiesAsync(azureDeviceId, fullPatch).ConfigureAwait(false);
        }

		/// <summary>
		/// Sends the same builder output without the twin envelope, as {"settings": {...} }. The
		/// Device table's DeviceId is passed as the Tuya device identifier.
		/// </summary>
		private async Task UpdateDesiredPropertiesToTuyaAsync(string azureDeviceId, ICommonSettingsBuilder builder)
		{
            // format digest payload for desired properties
            var fullPatch = "{\"settings\": " + builder.ToPatchString().Item1 + " }";

            // Sends back a desired property reported containing the timestamp, do this last to avoid
            // concurrent writes losing information. This is a Twin nuance.
            await this.tuyaService.UpdateDesiredPropertiesAsync(azureDeviceId, fullPatch).ConfigureAwait(false);
        }

		/// <summary>
		/// Access is checked first, so an unauthorized user never causes the device settings to be
		/// loaded.
		/// </summary>
		private async Task<(IEnumerable<ScheduleDto> Schedules, IEnumerable<DailyScheduleDto> DailySchedules)> GetAllSchedulesForSiteOriginalPrimary(string userId, string publicSiteId)
        {
            var serialNumber = await this.EnsureAccessAndGetOriginalPrimarySerialNumber(userId, publicSiteId).ConfigureAwait(false);
            return await GetAllPowerModeSchedulesForSerialNumberTrustedAsync(serialNumber, publicSiteId).ConfigureAwait(false);
        }

        /// <summary>
        /// A builder is created only to reach its reader. Absolute schedules whose id is not a
        /// GUID, for example "abc", are dropped, while a valid hyphenated GUID string is kept. Both
        /// results are lazy, so a MapPublic exception surfaces only when the caller enumerates
        /// them.
        /// </summary>
        private async Task<(IEnumerable<ScheduleDto> Schedules, IEnumerable<DailyScheduleDto> DailySchedules)> GetAllPowerModeSchedulesForSerialNumberTrustedAsync(string serialNumber, string publicSiteId)
        {
            DeviceInfoAndSettings mega = await this.specificationRepository.GetDeviceInfoAndSettingsTrustedAsync(serialNumber).ConfigureAwait(false);
            ICommonSettingsBuilder builder = SettingsBuilderProvider.Get(mega, clock);
            var reader = builder.SettingsReader;
            var all = reader.GetDesiredPowerModeSchedules();
            var absoluteSchedules = all.Item1.Select(s =>
            {
                if (!Guid.TryParse(s.Id, out Guid g))
                {
                    return null;
                }

                return new ScheduleDto(g, publicSiteId, userNotes: null, s.StartTimeUtc, s.Duration, new QuanotiaPowerModeDto(MapPublic(s.Mode.Mode), s.Mode.PowerW));
            }).Where(s => s != null);

            var dailySchedules = all.Item2.Select(s => new DailyScheduleDto(publicSiteId, s.StartTimeLocal, s.Duration, s.DaysOfWeekActive, s.TimeZoneIANA, new QuanotiaPowerModeDto(MapPublic(s.Mode.Mode), s.Mode.PowerW))).Where(s => null != s);
            return (absoluteSchedules, dailySchedules);
        }

        /// <summary>
        /// Maps the public SystemId to OriginalPrimarySN without checking the user or the
        /// installation; an unknown site gives the same UnauthorizedAccessException message as the
        /// access-checked path.
        /// </summary>
        private async Task<string> GetOriginalPrimarySerialNumberTrusted(string publicSiteId)
        {
            if (string.IsNullOrEmpty(publicSiteId))
            {
                throw new ArgumentException("Missing siteId");
            }

            const string Query = @"
                SELECT TOP 1
                    site.OriginalPrimarySN SerialNumber
                FROM dbo.Site site
                WHERE site.SystemId = @SiteId
                ";

            var wheres = new { SiteId = publicSiteId, Skip = 0, Take = 1 };

            var sn = await this.dataHelper.QuerySingleOrDefaultAsync<string>(Query, wheres).ConfigureAwait(false);
            if (sn == null)
            {
                throw new System.UnauthorizedAccessException("User does not have access to the requested site or the site does not exist");
            }
            return sn;
        }

        /// <summary>
        /// Returns OriginalPrimarySN only when that serial number is still actively installed at
        /// the site and appears in AllowedSerialNumbers for the user. If the original primary has
        /// been uninstalled, this throws UnauthorizedAccessException even for an authorized user.
        /// </summary>
        private async Task<string> EnsureAccessAndGetOriginalPrimarySerialNumber(string userId, string publicSiteId)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException("Missing userId");
            }

            if (string.IsNullOrEmpty(publicSiteId))
            {
                throw new ArgumentException("Missing siteId");
            }

            const string Query = @"
                SELECT TOP 1 
                    site.OriginalPrimarySN SerialNumber
                FROM QuanotiaProductInstallations installation
                INNER JOIN Site site ON installation.SiteId = site.Id
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON installation.QuanotiaProductSn = asn.SerialNumber
                WHERE site.SystemId = @SiteId
                AND installation.InstallationEndDate IS null
                AND installation.QuanotiaProductSn = site.OriginalPrimarySN 
                ";

            var wheres = new { ExecutingUserId = userId, SiteId = publicSiteId, Skip = 0, Take = 1 };

            var sn = await this.dataHelper.QuerySingleOrDefaultAsync<string>(Query, wheres).ConfigureAwait(false);
            if (sn == null)
            {
                throw new System.UnauthorizedAccessException("User does not have access to the requested site or the site does not exist");
            }
            return sn;
        }

		/// <summary>
		/// The cross join is filtered to this user id, so an unknown user gives no row. With no
		/// row, the default tuple has a null sn and the access check fails.
		/// </summary>
		private async Task EnsureAccessAsync(string userId, string serialNumber)
		{
			if (string.IsNullOrEmpty(userId))
			{
				throw new ArgumentException($"Missing '{nameof(userId)}'");
			}

			if (string.IsNullOrEmpty(serialNumber))
			{
				throw new ArgumentException($"Missing '{nameof(serialNumber)}'");
			}

			const string Query = @"
                SELECT top 1 
                    users.UserType as UserType
                    , asn.SerialNumber
                FROM QuanotiaProductInstallations installation
                INNER JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON installation.QuanotiaProductSn = asn.SerialNumber
                -- cross join as we filter on the id, and use the same id in the stored proc
                CROSS JOIN QuanotiaUsers users
                WHERE users.Id = @ExecutingUserId
                AND installation.QuanotiaProductSn = @SerialNumber
                AND installation.InstallationEndDate IS null
                ORDER BY UserType, SerialNumber";

			var wheres = new { ExecutingUserId = userId, SerialNumber = serialNumber, Skip = 0, Take = 1 };
			var data = await this.dataHelper.QuerySingleOrDefaultAsync<(int UserType, string sn)>(Query, wheres).ConfigureAwait(false);
			// UserType is fetched but only the serial number decides access.
			if (data.sn == null)
				throw new UnauthorizedAccessException("User does not have access to the requested device or the device does not exist");
		}

		/// <summary>
		/// Inserts one row per created schedule; CreatedOnUtc comes from DateTime.UtcNow rather
		/// than the injected clock, and Duration and Days are filled from ScheduleDuration and
		/// DaysOfWeekActive.
		/// </summary>
		private async Task SaveScheduleTrustedAsync(string userId, string serialNumber, Guid scheduleId, ScheduleInfoDto schedule, string ianaTimeZoneId, string userNotes, string channel)
        {
            const string q = @"INSERT INTO InverterSchedule 
                        (SerialNumber,
                        ScheduleId,
                        UserNotes,
                        CreatedById,
                        CreatedOnUtc,
                        CreatedChannel,
                        StartAtUtc,
                        EndAtUtc,
                        DailyStartTime,
                        Duration,
                        DaysOfWeek,
                        ActionName,
                        ActionParameter,
                        Priority,
                        IanaTimeZoneId)
                    VALUES(
                        @SerialNumber,
                        @ScheduleId,
                        @UserNotes,
                        @CreatedById,
                        @CreatedOnUtc,
                        @CreatedChannel,
                        @StartAtUtc,
                        @EndAtUtc,
                        @DailyStartTime,
                        @Duration,
                        @Days,
                        @ActionName,
                        @ActionParameter,
                        @Priority,
                        @IanaTimeZoneId)";

            await this.dataHelper.ExecuteAsync(q, new { SerialNumber = serialNumber, ScheduleId = scheduleId, UserNotes = userNotes, CreatedById = userId, CreatedOnUtc = DateTime.UtcNow, CreatedChannel = channel, schedule.StartAtUtc, schedule.EndAtUtc, schedule.DailyStartTime, Duration = schedule.ScheduleDuration, Days = schedule.DaysOfWeekActive, schedule.ActionName, schedule.ActionParameter, schedule.Priority, IanaTimeZoneId = ianaTimeZoneId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Soft delete: the row stays and its Deleted columns are stamped. Any count other than
        /// one, such as 0 when no row exists for that id and serial number, is logged as a warning
        /// and returned to the caller.
        /// </summary>
        private async Task<int> DeleteScheduleTrustedAsync(string deletedById, string serialNumber, string scheduleId, string channel)
        {
            var deleteQuery = @"UPDATE InverterSchedule SET 
                    DeletedById = @DeletedById,
                    DeletedOnUtc = @WhenUtc,
                    DeletedChannel = @Channel
                    WHERE scheduleId = @ScheduleId and SerialNumber = @SerialNumber";

            var updateWheres = new { DeletedById = deletedById, WhenUtc = DateTime.UtcNow, Channel = channel, serialNumber, ScheduleId = scheduleId };
            var rowsAffected = await this.dataHelper.ExecuteAsync(deleteQuery, updateWheres).ConfigureAwait(false);
            if (1 != rowsAffected)
            {
                var msg = $"Unexpected number of rows when updating schedule: {scheduleId}/{deletedById}/{serialNumber}: {rowsAffected}";
                this.rbLogger.TrackTrace(msg, LogSeverityLevel.Warning);
            }
            return rowsAffected;
        }

        /// <summary>
        /// Only Device rows with ApplicationName 'Ross' match. With no row, the default tuple has
        /// Guid.Empty and a null DeviceId, which triggers KeyNotFoundException.
        /// </summary>
        private async Task<(Guid deviceTableId, string azureDeviceId, string cloudPlatformName)> GetDeviceIdFromSerialNumber(string serialNumber)
        {
            const string query = @"
                SELECT Id
                , DeviceId
                , CloudPlatformName
                FROM Device
                WHERE SerialNumber = @SerialNumber
                AND ApplicationName = 'Ross'";

            var wheres = new { SerialNumber = serialNumber, Skip = 0, Take = 1 };
            var (deviceTableId, azureDeviceId, cloudPlatformName) = await this.dataHelper.QuerySingleOrDefaultAsync<(Guid id, string deviceId, string cloudPlatformName)>(query, wheres).ConfigureAwait(false);
            if (deviceTableId == Guid.Empty || azureDeviceId == null)
            {
                throw new KeyNotFoundException("Unable to find device for the site");
            }

            return (deviceTableId, azureDeviceId, cloudPlatformName);
        }

        /// <summary>
        /// ActionName strings stored in InverterSchedule: most use the enum name, but battery modes
        /// are shortened to "ChargeB" and "DischargeB" and power modes to "Import" and "Export".
        /// Default and Unknown throw.
        /// </summary>
        private static string MapInverterToSchedule(InverterModeValuePublic val)
        {
            switch (val)
            {
                case InverterModeValuePublic.ChargeBattery:
                    return "ChargeB";
                case InverterModeValuePublic.DischargeBattery:
                    return "DischargeB";
                case InverterModeValuePublic.Auto:
                    return "Auto";
                case InverterModeValuePublic.ImportPower:
                    return "Import";
                case InverterModeValuePublic.ExportPower:
                    return "Export";
                case InverterModeValuePublic.Conserve:
                    return "Conserve";
                case InverterModeValuePublic.Offgrid:
                    return "Offgrid";
                case InverterModeValuePublic.Hibernate:
                    return "Hibernate";
                case InverterModeValuePublic.BuyPower:
                    return "BuyPower";
                case InverterModeValuePublic.SellPower:
                    return "SellPower";
                case InverterModeValuePublic.ForceChargeBattery:
                    return "ForceChargeBattery";
                case InverterModeValuePublic.ForceDischargeBattery:
                    return "ForceDischargeBattery";
                default:
                    throw new ArgumentException("Invalid powermode for schedules. Supported modes:  Auto, BuyPower, ChargeBattery, Conserve, DischargeBattery, ExportPower, ForceChargeBattery, ForceDischargeBattery, Hibernate, ImportPower, Offgrid, SellPower.");
            }
        }
    }
}
