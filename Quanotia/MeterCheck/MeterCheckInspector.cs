/*
 * Gates meter-check operations on a device behind a per-user product access check, then reads or
 * changes meter-check runs through the repositories. Each public method first gets the device
 * serial number, either as a parameter or from the stored run. It throws
 * UnauthorizedAccessException when the user lacks access, before any run data is returned or
 * changed. The prerequisite check feeds the latest system status, the device twin and the current
 * clock time to MeterCheckProcessor's static check. Starting a run is refused while one exists,
 * and creation is left to the processor instance. Status queries map stored runs to
 * MeterCheckStatus through GetStatus.
 */
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Bluetooth.MeterTest;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Data.Repositories;
using Quanotia.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.MeterCheck
{
    public class MeterCheckInspector
    {
        private readonly IClock clock;
        private readonly ILoggerService logger;
        private readonly IMeterCheckRepository meterCheckRepository;
        private readonly IProductDbRepository productDbRepository;

        /// <summary>
        /// Used only to start runs; the prerequisite check calls a static method on the processor
        /// class instead.
        /// </summary>
        private readonly MeterCheckProcessor mcProcessor;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter.
        /// </summary>
        public MeterCheckInspector(
            IClock clock,
            ILoggerService logger,
            IMeterCheckRepository meterCheckRepository,
            IProductDbRepository productDbRepository,
            MeterCheckProcessor mcProcessor
        )
        {
            this.clock = clock ?? throw new ArgumentNullException(nameof(clock));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.meterCheckRepository = meterCheckRepository ?? throw new ArgumentNullException(nameof(meterCheckRepository));
            this.productDbRepository = productDbRepository ?? throw new ArgumentNullException(nameof(productDbRepository)); ;

            this.mcProcessor = mcProcessor ?? throw new ArgumentNullException(nameof(mcProcessor));
        }

        /// <summary>
        /// Access is checked before any status or twin read, so a user without access gets no
        /// device data.
        /// </summary>
        public async Task<MeterCheckPrerequisites> GetAnyPrerequisiteIssuesAsync(string userId, string serialNumber)
        {
            var hasAccess = await productDbRepository.HasProductAccessAsync(userId, serialNumber);
            if (!hasAccess)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            SystemStatus ss = await meterCheckRepository.GetLatestSystemStatusTrustedAsync(serialNumber).ConfigureAwait(false);
            DeviceTwinDiagDto dt = await meterCheckRepository.GetRossLatestDeviceTwinTrustedAsync(serialNumber).ConfigureAwait(false);

            bool onlyShowStoppers = false;
            // The current instant comes from the injected IClock and is converted to a UTC
            // DateTime before it is passed in.
            var prereqError = MeterCheckProcessor.CheckForInverterIssues(ss, dt, clock.GetCurrentInstant().ToDateTimeUtc(), onlyShowStoppers);

            // IsHealthy is true exactly when no error code came back: a null result gives (true,
            // null), and a code gives (false, that code).
            return new MeterCheckPrerequisites(!prereqError.HasValue, prereqError);
        }

        public async Task<long> LineUpNewRunAsync(string userId, string serialNumber)
        {
            var hasAccess = await productDbRepository.HasProductAccessAsync(userId, serialNumber);
            if (!hasAccess)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            // Any existing run for the device blocks a new one. The existence check and the start
            // are separate repository calls.
            var existingRun = await meterCheckRepository.HasExistingRun(serialNumber).ConfigureAwait(false);
            if (existingRun)
            {
                throw new Exception("Unable to start a new meter check as one is already in progress.");
            }

            // The returned id is the handle callers later pass to CancelRunAsync and
            // GetRunStatusAsync.
            long mcRunId = await mcProcessor.StartNewRunTrusted(userId, serialNumber).ConfigureAwait(false);

            return mcRunId;
        }

        public async Task CancelRunAsync(string userId, long mcRunId)
        {
            // The run is loaded before the access check because access is keyed by serial number,
            // and here only the stored run supplies it.
            var mcRun = await meterCheckRepository.GetMeterCheckRun(mcRunId);
            // A missing run throws the same exception and message as a denied user, so callers
            // cannot tell the two cases apart.
            if (mcRun == null)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            var hasAccess = await productDbRepository.HasProductAccessAsync(userId, mcRun.SerialNumber);
            if (!hasAccess)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            await meterCheckRepository.CancelRun(mcRunId).ConfigureAwait(false);
        }

        /// <summary>
        /// Follows the same lookup-then-authorize order as CancelRunAsync, for the same reason.
        /// </summary>
        public async Task<MeterCheckStatus> GetRunStatusAsync(string userId, long mcRunId)
        {
            var mcRun = await meterCheckRepository.GetMeterCheckRun(mcRunId);
            if (mcRun == null)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            var hasAccess = await productDbRepository.HasProductAccessAsync(userId, mcRun.SerialNumber);
            if (!hasAccess)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            return mcRun.GetStatus();
        }

        public async Task<MeterCheckStatus> GetLatestRunStatusAsync(string userId, string serialNumber)
        {
            var hasAccess = await productDbRepository.HasProductAccessAsync(userId, serialNumber);
            if (!hasAccess)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            var mcRun = await meterCheckRepository.GetLatestMeterCheckRun(serialNumber);
            // A device with no runs yields null rather than an exception, so callers must handle a
            // null status.
            if (mcRun == null)
            {
                return null;
            }

            return mcRun.GetStatus();
        }

        public async Task<List<MeterCheckStatus>> GetRunStatusesAsync(string userId, string serialNumber)
        {
            var hasAccess = await productDbRepository.HasProductAccessAsync(userId, serialNumber);
            if (!hasAccess)
            {
                throw new UnauthorizedAccessException("Logged-in user does not have access to this device");
            }

            var mcRuns = await meterCheckRepository.GetLatestMeterCheckRuns(serialNumber, 24);

            // Gives one status per returned run, in the order the repository supplies them.
            return mcRuns
                .Select(r => r.GetStatus())
                .ToList();
        }
    }
}
