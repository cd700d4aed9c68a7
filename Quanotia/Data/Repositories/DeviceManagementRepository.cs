/*
 * Stores and reads device-management data in SQL through a DataHelper wrapper: minimum Ross
 * versions per model and per serial number, provisioning records and allow flags, Device rows and
 * their settings, and Ross pairing checks. Writes to Device rows, and calls to the
 * UpdateDeviceSettings procedure, end by calling ClearDeviceCache. That method passes the optional
 * distributed cache and the DeviceId to RepositoryCacheUtil. GetSoftwareUpdateDataAsync reads both
 * version tables and prefers the per-serial version over the per-model one, so the two
 * AddUpdateDelete methods decide what it returns. Both pairing queries return (serial, device
 * serial, DeviceId) tuples, and one shared rule chain turns them into a PairingStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Extensions.Caching.Distributed;
using Newtonsoft.Json;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Data.Models;
using Quanotia.Extensions.Logging;

namespace Quanotia.Data.Repositories
{
    /// <summary>
    /// Holds no mutable state besides its two injected dependencies, so one instance can serve many
    /// calls. Every query is parameterized through DataHelper, and the one interpolated value is
    /// the name of a DeviceEventTypes member.
    /// </summary>
    public class DeviceManagementRepository : IDeviceManagementRepository
    {
        /// <summary>
        /// Runs every SQL statement and stored procedure in this class, and owns the connection
        /// string it was built with.
        /// </summary>
        private readonly DataHelper dataHelper;
        /// <summary>
        /// May be null when the first constructor is called without a cache. It is only passed on
        /// to RepositoryCacheUtil when device data changes.
        /// </summary>
        private readonly IDistributedCache cache;

        /// <summary>
        /// Builds the DataHelper from the logger and the product database connection string, then
        /// chains to the main constructor. Leaving out the cache argument passes null through.
        /// </summary>
        public DeviceManagementRepository(IRbLogger rbLogger, ProductDbConnectionStringProvider connectionStringProvider, IDistributedCache cache = null)
            : this(new DataHelper(rbLogger, connectionStringProvider.ConnectionString), cache)
        {
        }

        /// <summary>
        /// Fails at construction when dataHelper is null, because every method depends on it. A
        /// null cache is accepted and stored as is.
        /// </summary>
        public DeviceManagementRepository(DataHelper dataHelper, IDistributedCache cache)
        {
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
            this.cache = cache;
        }

        /// <summary>
        /// One entry point covers three writes for a model. A non-empty version inserts or updates
        /// the SoftwareSetup row, and a null or empty version deletes it. Example: ("M1", "2.1")
        /// leaves one row M1 with version 2.1, and a later ("M1", "") removes it.
        /// </summary>
        public async Task AddUpdateDeleteSoftwareSetupAsync(string modelName, string minimumRossVersion)
        {
            // Checked before any SQL runs, so a missing model name never reaches the database.
            if (string.IsNullOrEmpty(modelName))
            {
                throw new ArgumentException("Missing 'ModelName'");
            }

            if (!string.IsNullOrEmpty(minimumRossVersion))
            {
                // Updates the row when the model already has one and inserts it otherwise, so
                // repeated calls keep a single row per model name.
                var updateQuery = @"
                  IF EXISTS (SELECT modelName FROM SoftwareSetup WHERE modelName = @ModelName)
                    UPDATE SoftwareSetup
                        SET MinimumRossVersion = @MinimumRossVersion
                      WHERE modelName =@ModelName
                  ELSE
                    INSERT INTO SoftwareSetup (ModelName, MinimumRossVersion)
                    VALUES (@ModelName,@MinimumRossVersion)";
                await this.dataHelper.ExecuteAsync(
                    updateQuery,
                    new
                    {
                        ModelName = modelName,
                        MinimumRossVersion = minimumRossVersion
                    })
                    .ConfigureAwait(false);
            }
            else
            {
                // Clearing the version removes the row entirely, so GetSoftwareUpdateDataAsync
                // then finds no model-level version and returns null for it.
                var deleteQuery = "DELETE FROM SoftwareSetup WHERE modelName =@ModelName";
                await this.dataHelper.ExecuteAsync(
                    deleteQuery,
                    new
                    {
                        ModelName = modelName
                    })
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Does for one serial number in SoftwareSetupDevice what AddUpdateDeleteSoftwareSetupAsync
        /// does for a model. A version stored here takes precedence over the model version in
        /// GetSoftwareUpdateDataAsync.
        /// </summary>
        public async Task AddUpdateDeleteSoftwareSetupDeviceAsync(string serialNumber, string minimumRossVersion)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentException($"Missing '{nameof(serialNumber)}'");
            }

            if (!string.IsNullOrEmpty(minimumRossVersion))
            {
                // Same exists-then-update-else-insert shape as the model upsert, keyed on serial
                // number.
                var updateQuery = @"
                  IF EXISTS (SELECT serialNumber FROM SoftwareSetupDevice WHERE serialNumber = @SerialNumber)
                    UPDATE SoftwareSetupDevice
                        SET MinimumRossVersion = @MinimumRossVersion 
                      WHERE serialNumber =@SerialNumber
                  ELSE
                    INSERT INTO SoftwareSetupDevice (SerialNumber, MinimumRossVersion)
                    VALUES (@SerialNumber,@MinimumRossVersion)";
                await this.dataHelper.ExecuteAsync(
                    updateQuery,
                    new
                    {
                        SerialNumber = serialNumber,
                        MinimumRossVersion = minimumRossVersion
                    })
                    .ConfigureAwait(false);
            }
            else
            {
                // Deleting the per-serial row makes GetSoftwareUpdateDataAsync fall back to the
                // model-level version for this device.
                var deleteQuery = "DELETE FROM SoftwareSetupDevice WHERE serialNumber = @SerialNumber";
                await this.dataHelper.ExecuteAsync(
                    deleteQuery,
                    new
                    {
                        SerialNumber = serialNumber
                    })
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns the target minimum version, the version the device reports, the time of the
        /// latest Ross update attempt and the Watchdog and Ross DeviceIds. Without a serial number,
        /// only the model version can be looked up, and the other four fields are null.
        /// </summary>
        public async Task<GetSoftwareUpdateDataDto> GetSoftwareUpdateDataAsync(string userId, SoftwareSetupRequestDeviceDto data)
        {
            if (data == null)
            {
                throw new ArgumentException("Missing data");
            }

            // A null data object and an empty model name are rejected before any query runs. The
            // serial number is optional and selects the lookup path below.
            if (string.IsNullOrEmpty(data.ModelName))
            {
                throw new ArgumentException($"Missing '{nameof(data.ModelName)}'");
            }

            if (string.IsNullOrEmpty(data.SerialNumber))
            {
                // This path skips the user permission check and the device tables. It reads only
                // the model's row, and the comparison uses plain equality, unlike the LOWER match
                // in the serial query.
                var noSerialNumberQuery = @"
                    SELECT MinimumRossVersion
                    FROM SoftwareSetup
                    WHERE ModelName = @ModelName";
                var modelVersionString = await this.dataHelper.QuerySingleOrDefaultAsync<string>(
                    noSerialNumberQuery,
                    new
                    {
                        ModelName = data.ModelName,
                        Take = 0,
                        Skip = 1
                    }).ConfigureAwait(false);

                // A missing row gives a null version rather than an exception. A stored string
                // that is not a valid version makes Version.Parse throw.
                return new GetSoftwareUpdateDataDto(
                    modelVersionString == null ? null : Version.Parse(modelVersionString),
                    null,
                    null,
                    null,
                    null);
            }

            // The allowed-serials function and the inner join to QuanotiaProducts make a row exist
            // only when the user may see this serial and the product is recorded. Every other join
            // is LEFT, so missing version rows, devices or update events come back as null
            // columns. The CurrentVersion expression removes spaces first, then turns commas into
            // dots, then strips the prefix. Example: "Ross v1,2,3" becomes "Rossv1,2,3", then
            // "Rossv1.2.3", then "1.2.3". The lax JSON path returns NULL instead of failing when
            // the property is absent.
            var withSerialNumberQuery = $@"
                    SELECT 
                        ss.MinimumRossVersion as minimumRossVersionString
                        , ssd.MinimumRossVersion as bobsVersion
                        , deviceEvent.LastAttemptDateUtc as latestUpdateRequestedUtc
                        , wdDevice.DeviceId as wdDeviceId
                        , rossDevice.DeviceId as rossDeviceId
                        , REPLACE(REPLACE(REPLACE(JSON_VALUE(LatestSystemStatus, 'lax $.OuijaBoard.SoftwareVersion'), ' ', ''), ',','.'),'Rossv','') as CurrentVersion
                    FROM dbo.AllowedSerialNumbers(@ExecutingUserId) asn
                    JOIN QuanotiaProducts p on p.QuanotiaProductSN = @SerialNumber
                    LEFT JOIN SoftwareSetup ss ON  LOWER(ss.ModelName) = LOWER(@ModelName)
                    LEFT JOIN SoftwareSetupDevice ssd ON ssd.SerialNumber = @SerialNumber
                    LEFT JOIN Device wdDevice ON wdDevice.SerialNumber = @SerialNumber AND wdDevice.ApplicationName = 'Watchdog'
                    LEFT JOIN Device rossDevice ON rossDevice.SerialNumber = @SerialNumber AND rossDevice.ApplicationName = 'Ross'
                    LEFT JOIN 
                        (
                            SELECT TOP 1 
                                LastAttemptDateUtc, SerialNumber 
                            FROM DeviceEvent
                            WHERE EventType = '{nameof(DeviceEventTypes.RossUpdate)}'
                            AND SerialNumber = @SerialNumber
                            ORDER BY LastAttemptDateUtc DESC
                        ) deviceEvent ON deviceEvent.SerialNumber = @SerialNumber
                     WHERE asn.SerialNumber = @SerialNumber";

            // If the serial is not allowed for the user or has no QuanotiaProducts row, no row
            // comes back. The tuple then holds only nulls, and the result carries no versions,
            // timestamp or device ids.
            var (minimumRossVersionString, bobsVersion, latestUpdateRequestedUtc, wdDeviceId, rossDeviceId, currentVersion) = await this.dataHelper.QuerySingleOrDefaultAsync<(string, string, DateTime?, string, string, string)>(
                withSerialNumberQuery,
                new
                {
                    ExecutingUserId = userId,
                    SerialNumber = data.SerialNumber,
                    ModelName = data.ModelName,
                    Take = 0,
                    Skip = 1
                }).ConfigureAwait(false);

            // A SerialNumber-specific version in the DB means downloads were initiated for this device in the past.
            // The model-specific version is then not considered.
            // Using the null-or-whitespace because the version CAN be an empty string!
            var versionString = string.IsNullOrWhiteSpace(bobsVersion) ? minimumRossVersionString : bobsVersion;

            // Each string is parsed only when present, so a null column stays null in the result.
            // currentVersion comes from the REPLACE chain and must therefore reduce to a parseable
            // dotted version.
            return new GetSoftwareUpdateDataDto(
                versionString == null ? null : Version.Parse(versionString),
                currentVersion == null ? null : Version.Parse(currentVersion),
                latestUpdateRequestedUtc,
                wdDeviceId,
                rossDeviceId);
        }

        /// <summary>
        /// Appends one audit row per provisioning attempt, with no check for duplicates. The
        /// timestamp comes from the application's UTC clock, not the database's.
        /// </summary>
        public async Task AddProvisioningRecordAsync(string deviceId, string edgeId, string outcome, string secretUsed, string applicationName)
        {
            var insertQuery = @"
                    INSERT INTO Provisioning (DeviceId, EdgeId, LastModifiedOnUtc, Outcome, SecretUsed, ApplicationName)
                    VALUES (@DeviceId,@EdgeId,@LastModifiedOnUtc, @Outcome, @SecretUsed, @ApplicationName)";

            // The throw expressions run while the parameter object is being built, before
            // ExecuteAsync is called, so a missing deviceId or secretUsed writes nothing.
            await this.dataHelper.ExecuteAsync(
                    insertQuery,
                    new
                    {
                        DeviceId = deviceId ?? throw new ArgumentException($"Missing '{nameof(deviceId)}'"),
                        EdgeId = edgeId,
                        LastModifiedOnUtc = DateTime.UtcNow,
                        Outcome = outcome,
                        SecretUsed = secretUsed ?? throw new ArgumentException($"Missing '{nameof(secretUsed)}'"),
                        ApplicationName = applicationName
                    })
                .ConfigureAwait(false);
        }

        /// <summary>
        /// The nullable return lets the caller tell a device with no ProvisioningAllow row (null)
        /// from one that is explicitly denied (false).
        /// </summary>
        public Task<bool?> GetProvisioningAllowAsync(string deviceId)
        {
            return this.dataHelper.QuerySingleOrDefaultAsync<bool?>($"select Allow from [ProvisioningAllow] where DeviceId = @DeviceId", new { DeviceId = deviceId ?? throw new ArgumentException($"Missing '{nameof(deviceId)}'") });
        }

        /// <summary>
        /// Wraps a single device in an array so it follows the same create-and-clear-cache path as
        /// a batch.
        /// </summary>
        public Task SafeCreateDeviceAsync(DeviceIds device)
        {
            return this.SafeCreateDevicesAsync(new[] { device });
        }

        /// <summary>
        /// Devices are processed one at a time, each with its own MERGE and cache clear. If a later
        /// device has no DeviceId, the earlier ones are already created and their cache entries
        /// already cleared.
        /// </summary>
        public async Task SafeCreateDevicesAsync(IEnumerable<DeviceIds> devices)
        {
            foreach (var device in devices)
            {
                // The MERGE has only a NOT MATCHED branch. An existing row with the same EdgeId,
                // DeviceId and ApplicationName is left untouched, and a new row gets a generated
                // Id and the database's UTC time.
                var query = @"MERGE Device AS target
                                USING (SELECT @EdgeId, @DeviceId, @ApplicationName) AS source (EdgeId, DeviceId, ApplicationName)
		                            ON target.EdgeId = source.EdgeId 
		                            AND target.DeviceId = source.DeviceId 
		                            AND target.ApplicationName = source.ApplicationName
                                WHEN NOT MATCHED THEN    
                                    INSERT (Id, EdgeId, DeviceId, ApplicationName, ModifiedDateUtc)
			                        VALUES (NEWID(), source.EdgeId, source.DeviceId, source.ApplicationName, GETUTCDATE());";

                await this.dataHelper.ExecuteAsync(
                        query,
                        new
                        {
                            DeviceId = device.DeviceId ?? throw new ArgumentException("Missing 'deviceId'"),
                            device.EdgeId,
                            device.ApplicationName
                        })
                    .ConfigureAwait(false);

                // Runs after the MERGE whether or not a row was inserted, so the cache entry for
                // this DeviceId is always dropped.
                await this.ClearDeviceCache(device.DeviceId)
                          .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Upserts by the row Id rather than by the device identity triple. On a match, every
        /// listed column is overwritten with the supplied values, nulls included.
        /// </summary>
        public async Task CreateOrUpdateDeviceAsync(DeviceFull device)
        {
            var query = @"MERGE Device AS target
                        USING (SELECT @Id) AS source (Id)
		                    ON target.Id = source.Id 
	                    WHEN MATCHED THEN UPDATE SET 
		                       [EdgeId] = @EdgeId,
                               [DeviceId] = @DeviceId,
                               [SerialNumber] = @SerialNumber,
                               [ModifiedDateUtc] = @ModifiedDateUtc,
                               [DeviceTwinId] = @DeviceTwinId,
                               [ApplicationName] = @ApplicationName,
                               [ReferenceTableProcessedTimestampUtc] = @ReferenceTableProcessedTimestampUtc,
                               [PendingDeviceEvents] = @PendingDeviceEvents,
                               [CloudPlatformName] = @CloudPlatformName

                        WHEN NOT MATCHED THEN    
		                    INSERT 
                               ([Id]
                               ,[EdgeId]
                               ,[DeviceId]
                               ,[SerialNumber]
                               ,[ModifiedDateUtc]
                               ,[DeviceTwinId]
                               ,[ApplicationName]
                               ,[ReferenceTableProcessedTimestampUtc]
                               ,[PendingDeviceEvents]
                               ,[CloudPlatformName])
                         VALUES
                              (@Id,
                               @EdgeId,
                               @DeviceId,
                               @SerialNumber,
                               @ModifiedDateUtc,
                               @DeviceTwinId,
                               @ApplicationName,
                               @ReferenceTableProcessedTimestampUtc,
                               @PendingDeviceEvents,
                               @CloudPlatformName);";

            await this.dataHelper.ExecuteAsync(
                    query,
                    new
                    {
                        device.Id,
                        device.EdgeId,
                        device.DeviceId,
                        device.SerialNumber,
                        device.ModifiedDateUtc,
                        device.DeviceTwinId,
                        device.ApplicationName,
                        device.ReferenceTableProcessedTimestampUtc,
                        device.PendingDeviceEvents,
                        device.CloudPlatformName,
                    })
                .ConfigureAwait(false);

            // Clears the cache by the new DeviceId only. A call that changes a row's DeviceId does
            // not clear the entry under the old one.
            await this.ClearDeviceCache(device.DeviceId)
                      .ConfigureAwait(false);
        }

        /// <summary>
        /// Looks a device up by EdgeId, DeviceId and ApplicationName and maps the internal row type
        /// to the public DeviceFull. Returns null when nothing matches.
        /// </summary>
        public async Task<DeviceFull> GetDeviceAsync(DeviceIds device)
        {
            var query = @"SELECT * FROM DEVICE 
                            WHERE EdgeId = @EdgeId 
		                    AND DeviceId = @DeviceId 
		                    AND ApplicationName = @ApplicationName";

            InternalModels.DeviceFullInternal fromDb = await this.dataHelper.QuerySingleOrDefaultAsync<InternalModels.DeviceFullInternal>(
                    query,
                    new
                    {
                        DeviceId = device.DeviceId ?? throw new ArgumentException("Missing 'deviceId'"),
                        EdgeId = device.EdgeId,
                        ApplicationName = device.ApplicationName
                    })
                .ConfigureAwait(false);

            if (fromDb == null)
            {
                return null;
            }

            // The DeviceFull constructor takes its values by position, so this argument order must
            // follow the constructor's parameter order. GetRossDeviceBySerialNumberAsync repeats
            // the same mapping.
            return new DeviceFull
            (
                fromDb.Id,
                fromDb.EdgeId,
                fromDb.DeviceId,
                fromDb.SerialNumber,
                fromDb.ModifiedDateUtc,
                fromDb.DeviceTwinId,
                fromDb.ApplicationName,
                fromDb.ReferenceTableProcessedTimestampUtc,
                fromDb.PendingDeviceEvents,
                fromDb.CloudPlatformName
            );
        }

        /// <summary>
        /// Finds the device row registered under the Ross application for a serial number. Returns
        /// null when there is none.
        /// </summary>
        public async Task<DeviceFull> GetRossDeviceBySerialNumberAsync(string serialNumber)
        {
            // Rejects whitespace as well as null and empty values, and throws
            // ArgumentNullException in every case.
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            var query = @"
                SELECT *
                FROM dbo.Device dev
                WHERE dev.SerialNumber = @SerialNumber
                AND dev.ApplicationName = @ApplicationName;";

            // ApplicationName comes from the enum's name, so the stored text has to match the
            // member name DeviceApplicationName.Ross.
            var wheres = new
            {
                SerialNumber = serialNumber,
                ApplicationName = DeviceApplicationName.Ross.ToString()
            };

            var fromDb = await this.dataHelper.QuerySingleOrDefaultAsync<InternalModels.DeviceFullInternal>(
                    query,
                    wheres)
            .ConfigureAwait(false);

            if (fromDb == null)
            {
                return null;
            }

            return new DeviceFull
            (
                fromDb.Id,
                fromDb.EdgeId,
                fromDb.DeviceId,
                fromDb.SerialNumber,
                fromDb.ModifiedDateUtc,
                fromDb.DeviceTwinId,
                fromDb.ApplicationName,
                fromDb.ReferenceTableProcessedTimestampUtc,
                fromDb.PendingDeviceEvents,
                fromDb.CloudPlatformName
            );
        }

        /// <summary>
        /// Writes only the desired side of a device's settings. The reported and optional inputs of
        /// UpdateDeviceSettings go in as typed nulls, and the procedure decides what null means for
        /// each column.
        /// </summary>
        public async Task UpdateDeviceSettingsDesiredAsync(
                    string deviceId,
                    string desired,
                    int desiredVersion,
                    string userId,
                    string cloudPlatformName = null)
        {
            const string storedProcedureName = "UpdateDeviceSettings";

            // All ten parameters are always supplied, with explicit DbTypes, so the null values
            // still carry a declared type.
            var p = new DynamicParameters();
            p.Add("@DeviceId", deviceId, System.Data.DbType.String);
            p.Add("@ReportedSettings", null, System.Data.DbType.String);
            p.Add("@DesiredSettings", desired, System.Data.DbType.String);
            p.Add("@DesiredSettingsPatch", null, System.Data.DbType.String);
            p.Add("@DesiredVersion", desiredVersion, System.Data.DbType.Int32);
            p.Add("@ReportedLastUpdated", null, System.Data.DbType.DateTime2);
            p.Add("@HasBeenApplied", null, System.Data.DbType.Boolean);
            p.Add("@LastModifiedBy", userId, System.Data.DbType.String);
            p.Add("@DeviceSettingsIntent", null, System.Data.DbType.String);
            p.Add("@CloudPlatformName", cloudPlatformName, System.Data.DbType.String);

            await this.dataHelper.ExcecuteStoredProcedureAsync(storedProcedureName, p)
                .ConfigureAwait(false);

            await this.ClearDeviceCache(deviceId);
        }

        /// <summary>
        /// Mirror of the desired-only update. Here the reported JSON and its timestamp are set, and
        /// DesiredVersion is passed as a typed null Int32.
        /// </summary>
        public async Task UpdateDeviceSettingsReportedAsync(
                string deviceId,
                string reported,
                DateTime reportedLastUpdated,
                string userId,
                string cloudPlatformName = null)
        {
            const string storedProcedureName = "UpdateDeviceSettings";

            var p = new DynamicParameters();
            p.Add("@DeviceId", deviceId, System.Data.DbType.String);
            p.Add("@ReportedSettings", reported, System.Data.DbType.String);
            p.Add("@DesiredSettings", null, System.Data.DbType.String);
            p.Add("@DesiredSettingsPatch", null, System.Data.DbType.String);
            p.Add("@DesiredVersion", null, System.Data.DbType.Int32);
            p.Add("@ReportedLastUpdated", reportedLastUpdated, System.Data.DbType.DateTime2);
            p.Add("@HasBeenApplied", null, System.Data.DbType.Boolean);
            p.Add("@LastModifiedBy", userId, System.Data.DbType.String);
            p.Add("@DeviceSettingsIntent", null, System.Data.DbType.String);
            p.Add("@CloudPlatformName", cloudPlatformName, System.Data.DbType.String);

            await this.dataHelper.ExcecuteStoredProcedureAsync(storedProcedureName, p)
                .ConfigureAwait(false);

            await this.ClearDeviceCache(deviceId);
        }

        /// <summary>
        /// Sends desired and reported settings in one procedure call. The patch, the applied flag
        /// and the intent are still passed as null.
        /// </summary>
        public async Task UpdateDeviceSettingsAsync(
                    string deviceId,
                    string desired,
                    string reported,
                    int desiredVersion,
                    DateTime reportedLastUpdated,
                    string userId,
                    string cloudPlatformName = null)
        {
            const string storedProcedureName = "UpdateDeviceSettings";

            var p = new DynamicParameters();
            p.Add("@DeviceId", deviceId, System.Data.DbType.String);
            p.Add("@ReportedSettings", reported, System.Data.DbType.String);
            p.Add("@DesiredSettings", desired, System.Data.DbType.String);
            p.Add("@DesiredSettingsPatch", null, System.Data.DbType.String);
            p.Add("@DesiredVersion", desiredVersion, System.Data.DbType.Int32);
            p.Add("@ReportedLastUpdated", reportedLastUpdated, System.Data.DbType.DateTime2);
            p.Add("@HasBeenApplied", null, System.Data.DbType.Boolean);
            p.Add("@LastModifiedBy", userId, System.Data.DbType.String);
            p.Add("@DeviceSettingsIntent", null, System.Data.DbType.String);
            p.Add("@CloudPlatformName", cloudPlatformName, System.Data.DbType.String);

            await this.dataHelper.ExcecuteStoredProcedureAsync(storedProcedureName, p)
                .ConfigureAwait(false);

            // Like the other two settings writers, drops the device's cache entry once the
            // procedure has returned.
            await this.ClearDeviceCache(deviceId);
        }

        /// <summary>
        /// Updates the settings row in place by its Guid DeviceId without calling the stored
        /// procedure. The patch is required, and the intent is optional.
        /// </summary>
        public async Task UpdateDeviceDesiredPatchAndIntentAsync(
                    Guid deviceId,
                    string desiredSettingsPatchJson,
                    string settingsIntentJson)
        {
            // Any null, empty or whitespace patch is rejected before SQL is built.
            if (null == desiredSettingsPatchJson || string.IsNullOrWhiteSpace(desiredSettingsPatchJson))
            {
                throw new ArgumentNullException(nameof(desiredSettingsPatchJson));
            }

            var query = @"
                UPDATE dbo.DeviceSettings
                SET DesiredDeviceSettingsPatch = @DesiredDeviceSettingsPatch";

            // The intent column is only included when an intent is given. A null intent keeps the
            // stored value, while an empty string overwrites it.
            if (settingsIntentJson != null)
            {
                query += ", DeviceSettingsIntent = @DeviceSettingsIntent";
            }

            // Appended last so the WHERE clause follows whichever SET list was built.
            query += " WHERE DeviceId = @DeviceId;";

            // DeviceSettingsIntent is always in the parameter object. When the SQL does not
            // reference it, the value simply goes unused.
            var wheres = new
            {
                DeviceId = deviceId,
                DesiredDeviceSettingsPatch = desiredSettingsPatchJson,
                DeviceSettingsIntent = settingsIntentJson
            };

            await this.dataHelper.ExecuteAsync(
                    query,
                    wheres)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Checks a serial and DeviceId pairing within what the executing user may see. Both ids
        /// are required.
        /// </summary>
        public async Task<PairingStatus> GetRossPairingsAsync(string userId, string serialNumber, string deviceId)
        {
            // The RIGHT JOIN condition tests only the security row, so each Ross device matching
            // the serial or the DeviceId is paired with the requested serial when the user is
            // allowed it. The WHERE clause on device columns drops rows with no device, so a user
            // without access, or a serial with no matching device, gets no rows and therefore
            // SerialNumberDoesNotExist.
            const string query = @"
                SELECT 
                    security.SerialNumber
                    , d.SerialNumber
                    , d.DeviceId
                FROM DEVICE d
                RIGHT JOIN dbo.allowedserialnumbers(@executinguserid) security 
                        ON security.serialnumber = @SerialNumber
                WHERE ApplicationName = @ApplicationName
                AND (d.SerialNumber = @SerialNumber OR d.DeviceId = @DeviceId)               
            ";

            var fromDb = await dataHelper.QueryAllAsync<(string, string, string)>(
                query,
                new
                {
                    ExecutingUserId = userId,
                    DeviceId = deviceId ?? throw new ArgumentException($"Missing '{nameof(deviceId)}'"),
                    SerialNumber = serialNumber ?? throw new ArgumentException($"Missing '{nameof(serialNumber)}'"),
                    ApplicationName = nameof(DeviceApplicationName.Ross)
                })
            .ConfigureAwait(false);

            return RossPairingToPairingStatus(serialNumber, deviceId, fromDb);
        }

        /// <summary>
        /// Checks the same pairing without any user filter, using QuanotiaProducts as the source of
        /// existing serials.
        /// </summary>
        public async Task<PairingStatus> GetRossPairingsTrustedAsync(string serialNumber, string deviceId)
        {
            // The FULL OUTER JOIN keeps the product row even when no device matches, and keeps
            // devices even when no product matches. d.SerialNumber is filled only when the
            // product's LatestSystemStatus is JSON with both an InverterSN and a SoftwareVersion.
            // Example: product S1 exists and device D1 is registered on S1, but the status lacks
            // InverterSN. The rows are (S1, null, null) and (null, null, D1), and the rule chain
            // returns NotPaired.
            const string query = @"
                SELECT 
                    p.QuanotiaProductSn
                    , d.SerialNumber
                    , d.DeviceId
                FROM (
                    SELECT QuanotiaProductSn 
                    FROM dbo.QuanotiaProducts 
                    WHERE QuanotiaProductSn = @SerialNumber
                ) p
                FULL OUTER JOIN (
                    SELECT p.SerialNumber, dev.DeviceId
                    FROM dbo.Device dev
                    LEFT JOIN (
                        SELECT pro.QuanotiaProductSn AS SerialNumber
                        FROM dbo.QuanotiaProducts pro
                        -- Check that the SS is both generated and getting augmented by the DT reported values --
                        WHERE pro.LatestSystemStatus IS NOT NULL
                        AND IsJson(pro.LatestSystemStatus) = 1
                        AND JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.InverterSN') IS NOT NULL
                        AND JSON_VALUE(pro.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion') IS NOT NULL
                    ) AS p
                    ON p.SerialNumber = dev.SerialNumber
                    WHERE dev.ApplicationName = @ApplicationName 
                    AND (dev.SerialNumber = @SerialNumber OR dev.DeviceId = @DeviceId)
                ) d
                ON p.QuanotiaProductSn = d.SerialNumber   
            ";

            var fromDb = await dataHelper.QueryAllAsync<(string, string, string)>(
                query,
                new
                {
                    DeviceId = deviceId ?? throw new ArgumentException($"Missing '{nameof(deviceId)}'"),
                    SerialNumber = serialNumber ?? throw new ArgumentException($"Missing '{nameof(serialNumber)}'"),
                    ApplicationName = nameof(DeviceApplicationName.Ross)
                })
            .ConfigureAwait(false);

            return RossPairingToPairingStatus(serialNumber, deviceId, fromDb);
        }

        /// <summary>
        /// Evaluated top to bottom, so the first matching rule wins. Item1 is the serial confirmed
        /// by the security or product source, Item2 the device's serial, and Item3 its DeviceId.
        /// Example: rows ("S1","S1","D2") with serialNumber "S1" and deviceId "D1" give
        /// SerialNumberAlreadyPaired. The same rows with deviceId "D2" give ValidPairing.
        /// </summary>
        private PairingStatus RossPairingToPairingStatus(string serialNumber, string deviceId, IEnumerable<(string, string, string)> dbDetails)
            => dbDetails is null || !dbDetails.Any(d => d.Item1 == serialNumber) ? PairingStatus.SerialNumberDoesNotExist
                : dbDetails.Any(d => d.Item3 == deviceId && d.Item2 == serialNumber) ? PairingStatus.ValidPairing
                : dbDetails.Any(d => d.Item3 != deviceId && d.Item2 == serialNumber) ? PairingStatus.SerialNumberAlreadyPaired
                : !dbDetails.Any(d => d.Item3 == deviceId) ? PairingStatus.DeviceIdDoesNotExist
                : PairingStatus.NotPaired;

        /// <summary>
        /// Called after each Device write and each UpdateDeviceSettings call in this class. It
        /// passes the possibly null cache and the DeviceId to RepositoryCacheUtil, which decides
        /// what to invalidate.
        /// </summary>
        private async Task ClearDeviceCache(string deviceId)
        {
            await RepositoryCacheUtil.OnBatchReferenceDataChanged(this.cache, deviceId)
                                     .ConfigureAwait(false);
        }
    }
}
