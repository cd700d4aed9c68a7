/*
 * Stores and loads meter-check runs in dbo.MeterCheckRun through DataHelper. Each query gets an
 * anonymous object whose property names match the @-placeholders built with nameof. Test settings
 * come from a name/value table, are parsed with per-setting defaults, and are kept in instance
 * fields until an expiry read from the same table. AddNewMeterCheckRun inserts a run and returns
 * the generated key, and UpdateMeterCheckRun writes the run back whole. GetRunsReadyForNextStep
 * picks open runs whose step has ended or whose cancel flag CancelRun has set. Two read-only
 * queries fetch a product's latest system status and its device twin settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Newtonsoft.Json;
using NodaTime;
using Quanotia.Contracts.Bluetooth.MeterTest;
using Quanotia.Data;
using Quanotia.Extensions.Logging;
using Quanotia.Public.Api.Schedule;
using Quanotia.Units;
using Quanotia.Utils;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Data.Repositories;

namespace Quanotia.MeterCheck
{
    public class MeterCheckRepository : IMeterCheckRepository
    {
        /// <summary>
        /// Runs every query and command; set once by the constructor, which rejects null.
        /// </summary>
        private readonly DataHelper dataHelper;

        /// <summary>
        /// Result of the last settings load; null until GetSettings first runs.
        /// </summary>
        private MeterCheckSettings settings;
        /// <summary>
        /// UTC time after which GetSettings reloads; null forces a reload on the next call.
        /// </summary>
        private DateTime? nextSettingUpdateUtc = null;

        /// <summary>
        /// Builds a DataHelper from the logger and the provider's connection string, then hands it
        /// to the other constructor.
        /// </summary>
        public MeterCheckRepository(IRbLogger rbLogger, ProductDbConnectionStringProvider connectionStringProvider)
            : this(new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
        {
        }

        public MeterCheckRepository(DataHelper dataHelper)
        {
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }


        /// <summary>
        /// Returns the cached settings unless they are missing or expired, in which case it reads
        /// every row of the settings table and rebuilds them. Each value is looked up by name and
        /// falls back to its default when the row is absent or does not parse; for example, a
        /// StepPeriodSec row holding "abc" yields 15. The cache lives in this instance, so it only
        /// spans calls made on the same repository object.
        /// </summary>
        public async Task<MeterCheckSettings> GetSettings()
        {
            if (settings == null || !nextSettingUpdateUtc.HasValue || nextSettingUpdateUtc < DateTime.UtcNow)
            {
                var settingRows = await dataHelper.QueryAllAsync<(string Name, string Value)>(
                    @"
                    SELECT [Name], [Value]
                    FROM dbo.MeterCheckSettings;
                ").ConfigureAwait(false);

                this.settings = new MeterCheckSettings(
                    initialPowerRateW: GetIntOrDefault(settingRows, "InitialPowerRateW", 500),
                    initialPowerThresholdW: GetIntOrDefault(settingRows, "InitialPowerThresholdW", 200),
                    minNumberOfRamps: GetIntOrDefault(settingRows, "MinNumberOfRamps", 3),
                    maxNumberOfRamps: GetIntOrDefault(settingRows, "MaxNumberOfRamps", 5),
                    stepStartDelaySec: GetIntOrDefault(settingRows, "StepStartDelaySec", 0),
                    initialStepPeriodSec: GetIntOrDefault(settingRows, "InitialStepPeriodSec", 20),
                    stepPeriodSec: GetIntOrDefault(settingRows, "StepPeriodSec", 15),
                    stepDelaySec: GetIntOrDefault(settingRows, "StepDelaySec", 5),
                    stepPowerRateW: GetIntOrDefault(settingRows, "StepPowerRateW", 500),
                    testBufferPeriodSec: GetIntOrDefault(settingRows, "TestBufferPeriodSec", 30),
                    passThreshold0To1: GetDecimalOrDefault(settingRows, "PassThreshold0To1", 0.5m),
                    thirdPartyThresholdW: GetIntOrDefault(settingRows, "ThirdPartyThresholdW", 150)
                );

                // Expiry comes from the same rows and defaults to 15 minutes. A value of 5 read at
                // 10:00 UTC means the first call after 10:05 reloads. A negative value puts the
                // expiry in the past, so every call reloads.
                this.nextSettingUpdateUtc = DateTime.UtcNow.AddMinutes(GetIntOrDefault(settingRows, "SettingCacheMinutes", 15));
            }

            return settings;
        }

        /// <summary>
        /// True when the serial number has a run with no end time and no cancel request; a run that
        /// is cancelled but not yet ended does not count.
        /// </summary>
        public async Task<bool> HasExistingRun(string serialNumber)
        {
            var runWheres = new
            {
                Serialnumber = serialNumber
            };

            var runFound = await dataHelper.QuerySingleOrDefaultAsync<int?>(
                $@"
                SELECT 1
                FROM dbo.MeterCheckRun
                WHERE Serialnumber = @{nameof(runWheres.Serialnumber)}
                AND EndTimeUtc IS NULL
                AND CancelRequested IS NULL;
            ", runWheres).ConfigureAwait(false);

            // No matching row comes back as null, which gives false.
            return runFound.HasValue && runFound.Value == 1;
        }

        /// <summary>
        /// Inserts every column except the key and CancelRequested, and returns the McRunId the
        /// database generated; the McRunId on mcRun is neither read nor updated.
        /// </summary>
        public async Task<long> AddNewMeterCheckRun(MeterCheckRun mcRun)
        {
            // StartGridP is converted with AsInt in watt units so the column receives an int
            // rather than a Watt.
            var insertWheres = new
            {
                mcRun.SerialNumber, mcRun.State, mcRun.StartTimeUtc,
                mcRun.EstimatedRunTimeSec, mcRun.EndTimeUtc, mcRun.ErrorCode, mcRun.StepResultJson, mcRun.PhaseResultJson,
                mcRun.CurrentStep, StartGridP = mcRun.StartGridP.AsInt(Watt.Unit), mcRun.PowerMode, mcRun.RunModeScheduleId,
                mcRun.StepScheduleId, mcRun.StepStartUtc, mcRun.StepEndUtc, mcRun.RequestedByUserId
            };

            // OUTPUT writes the new key into a table variable, which the SELECT joins back to the
            // table. SQL Server accepts OUTPUT INTO a table variable even on a table with
            // triggers, where a bare OUTPUT clause is refused. WHERE @@ROWCOUNT > 0 reads the
            // INSERT's row count, so no key is selected if nothing was inserted.
            var runId = await dataHelper.QuerySingleAsync<long>(
                $@"
                DECLARE @generated_keys table([Id] BIGINT);

                INSERT INTO dbo.MeterCheckRun
                ( SerialNumber
                , [State]
                , StartTimeUtc
                , EstimatedRunTimeSec
                , EndTimeUtc
                , ErrorCode
                , StepResultJson
                , PhaseResultJson
                , CurrentStep
                , StartGridP
                , PowerMode
                , RunModeScheduleId
                , StepScheduleId
                , StepStartUtc
                , StepEndUtc
                , RequestedByUserId )
                OUTPUT inserted.[McRunId] INTO @generated_keys
                VALUES
                ( @{nameof(insertWheres.SerialNumber)}
                , @{nameof(insertWheres.State)}
                , @{nameof(insertWheres.StartTimeUtc)}
                , @{nameof(insertWheres.EstimatedRunTimeSec)}
                , @{nameof(insertWheres.EndTimeUtc)}
                , @{nameof(insertWheres.ErrorCode)}
                , @{nameof(insertWheres.StepResultJson)}
                , @{nameof(insertWheres.PhaseResultJson)}
                , @{nameof(insertWheres.CurrentStep)}
                , @{nameof(insertWheres.StartGridP)}
                , @{nameof(insertWheres.PowerMode)}
                , @{nameof(insertWheres.RunModeScheduleId)}
                , @{nameof(insertWheres.StepScheduleId)}
                , @{nameof(insertWheres.StepStartUtc)}
                , @{nameof(insertWheres.StepEndUtc)}
                , @{nameof(insertWheres.RequestedByUserId)} );

                SELECT tab.[McRunId]
                FROM @generated_keys AS gky
                JOIN dbo.MeterCheckRun AS tab ON gky.[Id] = tab.[McRunId]
                WHERE @@ROWCOUNT > 0;
            ", insertWheres).ConfigureAwait(false);

            return runId;
        }

        /// <summary>
        /// Reads one run by key, or null when no row has that id; CancelRequested is read here
        /// although the update method never writes it.
        /// </summary>
        public async Task<MeterCheckRun> GetMeterCheckRun(long mcRunId)
        {
            var runWheres = new
            {
                McRunId = mcRunId
            };

            var mcRun = await dataHelper.QuerySingleOrDefaultAsync<MeterCheckRun>(
                $@"
                SELECT
                  McRunId
                , SerialNumber
                , [State]
                , StartTimeUtc
                , EstimatedRunTimeSec
                , EndTimeUtc
                , ErrorCode
                , StepResultJson
                , PhaseResultJson
                , CurrentStep
                , CancelRequested
                , StartGridP
                , PowerMode
                , RunModeScheduleId
                , StepScheduleId
                , StepStartUtc
                , StepEndUtc
                , RequestedByUserId
                FROM dbo.MeterCheckRun
                WHERE McRunId = @{nameof(runWheres.McRunId)};
            ", runWheres).ConfigureAwait(false);

            return mcRun;
        }

        /// <summary>
        /// Returns up to howMany runs for the serial number, newest StartTimeUtc first, or an empty
        /// list when it has none.
        /// </summary>
        public async Task<List<MeterCheckRun>> GetLatestMeterCheckRuns(string serialNumber, int howMany)
        {
            // howMany goes into the SQL text as the TOP count instead of being bound as a
            // parameter. TOP 0 returns no rows, and a negative count makes SQL Server raise an
            // error.
            var runQuery =
                $@"
                SELECT 
                  TOP {howMany} McRunId
                , SerialNumber
                , [State]
                , StartTimeUtc
                , EstimatedRunTimeSec
                , EndTimeUtc
                , ErrorCode
                , StepResultJson
                , PhaseResultJson
                , CurrentStep
                , CancelRequested
                , StartGridP
                , PowerMode
                , RunModeScheduleId
                , StepScheduleId
                , StepStartUtc
                , StepEndUtc
                , RequestedByUserId
                FROM dbo.MeterCheckRun
                WHERE SerialNumber = @SerialNumber
                ORDER BY StartTimeUtc DESC;
            ";

            var runWheres = new
            {
                SerialNumber = serialNumber
            };

            var mcRuns = await dataHelper.QueryAsync<MeterCheckRun>(runQuery, runWheres).ConfigureAwait(false);

            return mcRuns.ToList();
        }

        /// <summary>
        /// Same ordering with TOP 1, so it returns the run with the latest StartTimeUtc, or null
        /// when the serial has no runs. If two runs share that start time, which one comes back is
        /// not fixed.
        /// </summary>
        public async Task<MeterCheckRun> GetLatestMeterCheckRun(string serialNumber)
        {
            var runWheres = new
            {
                SerialNumber = serialNumber
            };

            var mcRun = await dataHelper.QuerySingleOrDefaultAsync<MeterCheckRun>(
                $@"
                SELECT 
                  TOP 1
                  McRunId
                , SerialNumber
                , [State]
                , StartTimeUtc
                , EstimatedRunTimeSec
                , EndTimeUtc
                , ErrorCode
                , StepResultJson
                , PhaseResultJson
                , CurrentStep
                , CancelRequested
                , StartGridP
                , PowerMode
                , RunModeScheduleId
                , StepScheduleId
                , StepStartUtc
                , StepEndUtc
                , RequestedByUserId
                FROM dbo.MeterCheckRun
                WHERE SerialNumber = @SerialNumber
                ORDER BY StartTimeUtc DESC;
            ", runWheres).ConfigureAwait(false);

            return mcRun;
        }

        /// <summary>
        /// Selects unfinished runs that are due: either their step end time has been reached or a
        /// cancel was requested.
        /// </summary>
        public async Task<IEnumerable<MeterCheckRun>> GetRunsReadyForNextStep(DateTime nowUtc)
        {
            var nextStepWheres = new
            {
                NowUtc = nowUtc
            };

            // The step test is inclusive: a StepEndUtc of 10:00:15 with nowUtc 10:00:15 is picked
            // up. A null StepEndUtc never satisfies the comparison, so such a run is returned only
            // once CancelRequested is 1.
            var mcRuns = await dataHelper.QueryAsync<MeterCheckRun>(
                $@"
                SELECT
                  McRunId
                , SerialNumber
                , [State]
                , StartTimeUtc
                , EstimatedRunTimeSec
                , EndTimeUtc
                , ErrorCode
                , StepResultJson
                , PhaseResultJson
                , CurrentStep
                , CancelRequested
                , StartGridP
                , PowerMode
                , RunModeScheduleId
                , StepScheduleId
                , StepStartUtc
                , StepEndUtc
                , RequestedByUserId
                FROM dbo.MeterCheckRun
                WHERE EndTimeUtc IS NULL
                AND (StepEndUtc <= @{nameof(nextStepWheres.NowUtc)} OR CancelRequested = 1);
            ", nextStepWheres).ConfigureAwait(false);

            return mcRuns;
        }

        /// <summary>
        /// Writes back every mutable column by McRunId. SerialNumber and CancelRequested are left
        /// out, so a cancel set by CancelRun after this run was read survives the update. A key
        /// with no row changes nothing, and the affected-row count is not examined.
        /// </summary>
        public async Task UpdateMeterCheckRun(MeterCheckRun mcRun)
        {
            var updateWheres = new
            {
                mcRun.McRunId, mcRun.State, mcRun.StartTimeUtc, mcRun.EstimatedRunTimeSec,
                mcRun.EndTimeUtc, mcRun.ErrorCode, mcRun.StepResultJson, mcRun.PhaseResultJson,
                mcRun.CurrentStep, StartGridP = mcRun.StartGridP.AsInt(Watt.Unit), mcRun.PowerMode, mcRun.RunModeScheduleId,
                mcRun.StepScheduleId, mcRun.StepStartUtc, mcRun.StepEndUtc, mcRun.RequestedByUserId
            };

            await dataHelper.ExecuteAsync(
                $@"
                UPDATE dbo.MeterCheckRun
                SET [State] = @{nameof(updateWheres.State)}
                , StartTimeUtc = @{nameof(updateWheres.StartTimeUtc)}
                , EstimatedRunTimeSec = @{nameof(updateWheres.EstimatedRunTimeSec)}
                , EndTimeUtc = @{nameof(updateWheres.EndTimeUtc)}
                , ErrorCode = @{nameof(updateWheres.ErrorCode)}
                , StepResultJson = @{nameof(updateWheres.StepResultJson)}
                , PhaseResultJson = @{nameof(updateWheres.PhaseResultJson)}
                , CurrentStep = @{nameof(updateWheres.CurrentStep)}
                , StartGridP = @{nameof(updateWheres.StartGridP)}
                , PowerMode = @{nameof(updateWheres.PowerMode)}
                , RunModeScheduleId = @{nameof(updateWheres.RunModeScheduleId)}
                , StepScheduleId = @{nameof(updateWheres.StepScheduleId)}
                , StepStartUtc = @{nameof(updateWheres.StepStartUtc)}
                , StepEndUtc = @{nameof(updateWheres.StepEndUtc)}
                , RequestedByUserId  = @{nameof(updateWheres.RequestedByUserId)}
                WHERE McRunId = @{nameof(updateWheres.McRunId)};
            ", updateWheres).ConfigureAwait(false);
        }

        /// <summary>
        /// Reads the product's stored status text by serial number and converts it. An unknown
        /// serial, or a value that is not JSON, yields a null string that is passed to
        /// ConvertStatus as is.
        /// </summary>
        public async Task<SystemStatus> GetLatestSystemStatusTrustedAsync(string serialNumber)
        {
            //The ISJSON select is to ensure that legacy blank entries are ignored
            string queryResult = await dataHelper.QuerySingleOrDefaultAsync<string>(
                $@"
                SELECT LatestSystemStatus
                FROM dbo.QuanotiaProducts
                WHERE QuanotiaProductSn = @SerialNumber
                AND ISJSON(LatestSystemStatus) = 1;
            ", new { SerialNumber = serialNumber })
            .ConfigureAwait(false);
            return Conversion.ConvertStatus(queryResult);
        }

        /// <summary>
        /// Loads the desired and reported settings for the device with this serial number, limited
        /// to one fixed application name. Exactly one row is turned into two JObjects, together
        /// with its twin id and modification time. Zero rows or several rows give a result that
        /// carries only a message.
        /// </summary>
        public async Task<DeviceTwinDiagDto> GetRossLatestDeviceTwinTrustedAsync(string serialNumber)
        {
            var param = new {sn = serialNumber };

            var rows = await dataHelper.QueryAsync<(
                string DesiredDeviceSettings,
                string ReportedDeviceSettings,
                string DeviceTwinId,
                DateTime LastModifiedOnUtc)>($@"
                SELECT 
                    DesiredDeviceSettings, 
                    ReportedDeviceSettings, 
                    d.DeviceTwinId, 
                    LastModifiedOnUtc
                FROM DeviceSettings ds
                JOIN Device d on d.Id = ds.DeviceId
                WHERE d.SerialNumber = @sn
                AND ApplicationName = 'Ross';
            ", param).ConfigureAwait(false);

            var rowList = rows?.ToList();
            // The row count picks the case, and any count above 1 falls to the discard arm.
            // JObject.Parse throws when either settings column does not hold a JSON object, so a
            // malformed single row ends in an exception rather than a message.
            var result = (rowList?.Count ?? 0) switch
            {
                0 => new DeviceTwinDiagDto("No records found"),
                1 => new DeviceTwinDiagDto(
                        rowList.First().DeviceTwinId,
                        rowList.First().LastModifiedOnUtc,
                        new DesiredAndReportedDiag(
                            Newtonsoft.Json.Linq.JObject.Parse(rowList.First().DesiredDeviceSettings),
                            Newtonsoft.Json.Linq.JObject.Parse(rowList.First().ReportedDeviceSettings)),
                        null),
                _ => new DeviceTwinDiagDto("More than one records found in db"),
            };
    return result;
        }

        /// <summary>
        /// Flags an unfinished run for cancellation without ending it. The flag makes
        /// GetRunsReadyForNextStep return the run and HasExistingRun ignore it. A run that has
        /// already ended, or an unknown id, is left unchanged without error.
        /// </summary>
        public async Task CancelRun(long mcRunId)
        {
            var updateWheres = new
            {
                McRunId = mcRunId
            };

            await dataHelper.ExecuteAsync(
                $@"
                UPDATE dbo.MeterCheckRun
                SET CancelRequested = 1
                WHERE McRunId = @{nameof(updateWheres.McRunId)}
                AND EndTimeUtc IS NULL;
            ", updateWheres).ConfigureAwait(false);
        }

        /// <summary>
        /// Finds the first row with the exact, case-sensitive name and parses it as an int. With no
        /// match, FirstOrDefault returns the default tuple, whose Value is null, so TryParse fails
        /// and defaultValue is returned. Likewise "12.5" gives the default while "20" gives 20. If
        /// the table holds a name twice, the first row returned wins.
        /// </summary>
        private int GetIntOrDefault(IEnumerable<(string Name, string Value)> dbValues, string settingName, int defaultValue)
        {
            var stringValue = dbValues.FirstOrDefault(x => x.Name == settingName).Value;
            if (int.TryParse(stringValue, out var parsedValue))
            {
                return parsedValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// Same lookup for decimals. decimal.TryParse without a culture argument follows the
        /// current culture, so how "0.5" parses depends on that culture's separators.
        /// </summary>
        private decimal GetDecimalOrDefault(IEnumerable<(string Name, string Value)> dbValues, string settingName, decimal defaultValue)
        {
            var stringValue = dbValues.FirstOrDefault(x => x.Name == settingName).Value;
            if (decimal.TryParse(stringValue, out var parsedValue))
            {
                return parsedValue;
            }

            return defaultValue;
        }
    }
}
