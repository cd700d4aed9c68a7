/*
 * Reads inverter product data from a SQL Server database through one data helper and turns it into
 * specification, identity and settings objects. Several operations come in two forms: a
 * user-scoped form that requires a user id and adds an inner join to the AllowedSerialNumbers
 * function, so rows the user may not see look missing, and a "Trusted" form that leaves that join
 * out. The queries pull model name, firmware and software version out of the latest system status
 * JSON, then left-join device settings, explicit state-of-charge limits and installation details.
 * The rows are handed to SpecificationFactory, SettingsReaderProvider, CommonFunctions and related
 * helpers. GetInstallationSpecAsync and GetDisplayName build on GetDeviceInfoAndSettings, and
 * GetSpecAsync builds on GetModelInfoAsync; the helper is the only state shared between calls.
 */
namespace Quanotia.Data.Repositories
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;
    using Cloud.Entities.EntityHelpers;
    using Dapper;
    using global::Quanotia.Contracts;
    using global::Quanotia.Contracts.Api.Settings;
    using global::Quanotia.Contracts.Api.Settings.Readers;
    using global::Quanotia.Contracts.Configuration;
    using global::Quanotia.Contracts.DeviceSettings;
    using global::Quanotia.Contracts.Product;
    using global::Quanotia.Contracts.Telemetry;
    using global::Quanotia.Contracts.Telemetry.SystemStatus;
    using global::Quanotia.Contracts.ViewModels;
    using global::Quanotia.Data;
    using global::Quanotia.Data.InternalModels;
    using global::Quanotia.Data.Models;
    using global::Quanotia.Data.Utils;
    using global::Quanotia.Extensions.Logging;
    using global::Quanotia.HardwareConfigurations;
    using global::Quanotia.Units;
    using global::Quanotia.Utils;
    using Microsoft.Extensions.Logging.Abstractions;
    using Newtonsoft.Json;
    using TimeZoneConverter;

    /// <summary>
    /// The implementation of Technical Specifications operations on our ROSS QuanotiaProducts.
    /// </summary>
    public class SpecificationRepository : ISpecificationRepository
    {
        /// <summary>
        /// Runs every query in this class; the parameter object's property names bind to the
        /// @-named SQL parameters.
        /// </summary>
        private readonly DataHelper dataHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificationRepository"/> class.
        /// </summary>
        /// <param name="rbLogger">The logger instance.</param>
        /// <param name="connectionStringProvider">The connectionString provider.</param>
        /// <exception cref="ArgumentNullException">when argument is null.</exception>
        public SpecificationRepository(IRbLogger rbLogger, ProductDbConnectionStringProvider connectionStringProvider)
            : this(new DataHelper(rbLogger, connectionStringProvider.ConnectionString))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificationRepository"/> class.
        /// </summary>
        /// <param name="dataHelper">The data helper.</param>
        /// <exception cref="ArgumentNullException">when dataHelper is null.</exception>
        public SpecificationRepository(DataHelper dataHelper)
        {
            // A null helper fails here, at construction, rather than at the first query; the
            // logger-and-connection-string constructor builds its helper and passes it through
            // this one.
            this.dataHelper = dataHelper ?? throw new ArgumentNullException(nameof(dataHelper));
        }

        /// <summary>
        /// Gets the desired and reported with firmware and hardware level.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>desired and reported, hardware model and firmware level.</returns>
        public async Task<HardwareFirmwareSpecification> GetSpecAsync(string userId, string serialNumber)
        {
            // An empty user id is treated as unauthenticated before any database work is done.
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            // GetModelInfoAsync repeats the user id check and throws UnauthorizedAccessException
            // when no row is visible to this user; the desired and reported settings it also
            // returns are not needed here and are discarded.
            var (modelInfo, _) = await GetModelInfoAsync(userId, serialNumber).ConfigureAwait(false);

            // The factory maps the hardware model and firmware level to the specification that is
            // returned.
            return SpecificationFactory.Get(modelInfo);
        }

        /// <summary>
        /// Gets the installation specification.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>the installation specification.</returns>
        /// <exception cref="UnauthorizedAccessException">if nouserid.</exception>
        public async Task<InstallationSpecification> GetInstallationSpecAsync(string userId, string serialNumber)
        {
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            // Goes through the user-scoped lookup, so a serial number outside the user's allowed
            // set throws UnauthorizedAccessException rather than returning null.
            var info = await this.GetDeviceInfoAndSettings(userId, serialNumber).ConfigureAwait(false);
            // The specification is chosen from the identity card (model name, firmware, software
            // version, hardware config) read from the latest system status.
            var spec = SpecificationFactory.Get(info.IdentityCard);
            // A null specification is read as "not grid-tie" rather than failing.
            bool isGridTie = spec?.IsGridTieInverter ?? false;

            bool hasCorrectDailyCacheValues = false;
            bool isAcCoupled = false;
            // When no settings reader fits this device, AC coupling stays false.
            if (SettingsReaderProvider.TryGet(info, out var settingsReader))
            {
                // Uses the settings the device has reported rather than the desired ones, so a
                // pending change does not count until the device confirms it.
                var acCoupledSettings = settingsReader.GetACCoupledSettings(UniveralSettingSource.Reported);
                isAcCoupled = acCoupledSettings.IsACCoupledEnabled ?? false;
            }

            // True only for the compatibility family in AC-coupled mode; for example, a
            // compatibility device with AC coupling enabled gives true, and the same device with
            // coupling off gives false.
            hasCorrectDailyCacheValues = GetHasIncorrectLoadandPvDailyCacheValues(spec.HardwareFamily, isAcCoupled);

            return new InstallationSpecification(spec, hasCorrectDailyCacheValues, isAcCoupled, isGridTie);
        }

        /// <summary>
        /// Gets the DashboardBanner Specification.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>DashboardBanner Specification.</returns>
        public async Task<DashboardBannerSpecification> GetDashboardBannerTrustedAsync(string serialNumber)
        {
            // Passing a null user id makes the internal query leave out the security join
            // entirely.
            return await this.GetDashboardBannerInternalAsync(null, serialNumber).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the DashboardBanner Specification with security.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>DashboardBanner Specification.</returns>
        public async Task<DashboardBannerSpecification> GetDashboardBannerAsync(string userId, string serialNumber)
        {
            // Unlike the trusted variant, a caller without a user id is rejected here instead of
            // being given unscoped data.
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            return await this.GetDashboardBannerInternalAsync(userId, serialNumber).ConfigureAwait(false);
        }

#pragma warning disable SA1000 // Keywords should be spaced correctly
        /// <summary>
        /// Builds banner data in four steps: one query gathers status, installation, configuration,
        /// settings and limits; the PV size is summed from the three installation detail rows;
        /// electrical settings are resolved when desired settings exist; and battery capacity with
        /// its rating source is derived from all of these.
        /// </summary>
        private async Task<DashboardBannerSpecification> GetDashboardBannerInternalAsync(string userId, string serialNumber)
#pragma warning restore SA1000 // Keywords should be spaced correctly
        {
            // Built per call because the security join is spliced in only when a user id is given.
            // The ins subquery keeps, per product, the highest installation Id among installations
            // with no end date, and the three PVSize detail rows are joined to that single
            // installation. The software version has its fixed prefix removed and ", " turned into
            // ".", so a suffix of "1, 2, 3" becomes "1.2.3", which Version.TryParse accepts.
            string Template = @"
                SELECT 
	            pro.LatestSystemStatus
	            , pro.LastSystemStatusReceived
	            , pro.QuanotiaProductSn as SerialNumber
                , JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(pro.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , pro.HardwareConfig
	            , isd1.Value as PVSize1
	            , isd2.Value as PVSize2
	            , isd3.Value as PVSize3
	            , cnf.Configurations as ElectricalConfiguration
	            , dvs.DesiredDeviceSettings -- for SiteExportLimit and more
	            , dvs.ReportedDeviceSettings -- for SiteExportLimit and more
                , dvs.DeviceSettingsIntent
                , hwm.DisplayName AS ModelDisplayName
                , explicits.MinOnGridSoC0to100
                , explicits.MaxOnGridSoC0to100
                , explicits.MinOffGridSoC0to100
                , explicits.MaxOffGridSoC0to100
                FROM dbo.QuanotiaProducts pro" +

                        (userId == null ? string.Empty : @"
                -- security
                JOIN dbo.AllowedSerialNumbers(@ExecutingUserId) asn ON pro.QuanotiaProductSn = asn.SerialNumber") + @"
                LEFT JOIN (
                    SELECT installation.QuanotiaProductSn, Max(installation.Id) AS Id
                    FROM dbo.QuanotiaProductInstallations installation
                    WHERE installation.QuanotiaProductSn = @SerialNumber
                    AND installation.InstallationEndDate IS NULL
                    GROUP BY installation.QuanotiaProductSn
                ) AS ins ON ins.QuanotiaProductSn = pro.QuanotiaProductSn
                LEFT JOIN QuanotiaProductInstallationDetails isd1 ON isd1.QuanotiaProductInstallationId = ins.Id AND isd1.Name = 'PVSize1'
                LEFT JOIN QuanotiaProductInstallationDetails isd2 ON isd2.QuanotiaProductInstallationId = ins.Id AND isd2.Name = 'PVSize2'
                LEFT JOIN QuanotiaProductInstallationDetails isd3 ON isd3.QuanotiaProductInstallationId = ins.Id AND isd3.Name = 'PVSize3'
                LEFT JOIN Configurations cnf ON cnf.QuanotiaProductSn = pro.QuanotiaProductSn AND cnf.ConfigurationType = 0 -- ROSS1
                LEFT JOIN Device dev ON dev.SerialNumber = pro.QuanotiaProductSn AND dev.ApplicationName = 'Ross'
                LEFT JOIN DeviceSettings dvs ON dvs.DeviceId = dev.Id
                LEFT JOIN dbo.HardwareModel hwm ON hwm.[Name] = JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.ModelName')
                LEFT JOIN ExplicitSettings explicits on pro.QuanotiaProductSn = explicits.SerialNumber
                WHERE pro.QuanotiaProductSn = @SerialNumber;";

            // ExecutingUserId is always bound, but it is referenced in the SQL only when the
            // security join was added.
            var data = await this.dataHelper.QuerySingleOrDefaultAsync<DashboardBannerData>(
                Template,
                new { SerialNumber = serialNumber, ExecutingUserId = userId }).ConfigureAwait(false);

            // No visible row, whether absent or filtered out by the security join, gives null
            // rather than an exception.
            if (data == null)
            {
                return null;
            }

            // A PV size that cannot be worked out from the three detail values becomes 0 W instead
            // of null.
            Watt pvSize = QuanotiaDataUtils.GetPVSizeW(data.PVSize1, data.PVSize2, data.PVSize3) ?? 0;
            // The raw status JSON is converted once and reused both for the model info and for the
            // electrical settings below.
            var systemStatus = Conversion.ConvertStatus(data.LatestSystemStatus);
            var desiredandreported = new DesiredAndReported(data.DesiredDeviceSettings, data.ReportedDeviceSettings);
            // An empty or missing configuration column gives null; FromJson is only called on a
            // non-empty string.
            var electricalConfiguration = !string.IsNullOrEmpty(data.ElectricalConfiguration)
                ? ElectricalConfiguration.FromJson(data.ElectricalConfiguration)
                : null;
            // Derives hardware model and firmware from the status and settings; the model is
            // passed on to the banner and to the battery capacity calculation.
            var modelInfo = CommonFunctions.ExtractModelInfo(systemStatus, desiredandreported);
            UnifiedElectricalSettings electricalSettings = null;

            // Without desired settings no settings reader is looked up, so electrical settings
            // stay null and the battery capacity is derived from model info and status alone.
            if (desiredandreported.Desired != null)
            {
                // A missing intent column gives a null intent instead of a deserialization error.
                var settings = string.IsNullOrEmpty(data.DeviceSettingsIntent) ? null : JsonConvert.DeserializeObject<DeviceSettingsIntent>(data.DeviceSettingsIntent, Serialization.QuanotiaFormattedJsonSettings);
                // An unparseable or missing software version is stored as null rather than
                // throwing.
                var identityCard = new InverterIdentityCard(serialNumber, data.ModelName, data.FirmwareVersion, Version.TryParse(data.SoftwareVersion, out var softwareVersion) ? softwareVersion : null, data.HardwareConfig);
                var deviceInfo = new DeviceInfoAndSettings(desiredandreported.Reported, desiredandreported.Desired, settings, identityCard, data.AsExplicitSettings());

                // When no reader fits this device and settings combination, electrical settings
                // stay null.
                if (SettingsReaderProvider.TryGet(deviceInfo, out var settingsReader))
                {
                    electricalSettings = UnifiedElectricalSettingsHelper.FromBoth(systemStatus, settingsReader, electricalConfiguration);
                }
            }

            (WattHour batteryCapacity, string ratingSource) = CommonFunctions.GetBatteryCapacity(modelInfo, systemStatus, electricalSettings);

            // Display name comes straight from the HardwareModel table join and is null when the
            // model name has no match there.
            DashboardBannerSpecification spec =
                new DashboardBannerSpecification(
                    modelInfo.HardwareModel,
                    pvSize,
                    ratingSource,
                    batteryCapacity,
                    data.ModelDisplayName);

            return spec;
        }

        /// <summary>
        /// Checks the inverter suitable as warranty replacement asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>whether it is suitable.</returns>
        /// <exception cref="InvalidOperationException">If the inverter is not valid for warranty replacement.</exception>
        public async Task<bool> CheckInverterSuitableAsWarrantyReplacementAsync(string userId, string serialNumber)
        {
            // Only the current installation, the one with no end date, is joined, so its
            // ReplacementForSerialNumber reflects what the inverter is used for now; the inner
            // security join hides serial numbers the user is not allowed to see.
            const string Template = @"
                SELECT product.IsInWarranty
	                , product.QuanotiaProductSn as SerialNumber
                    , installation.ReplacementForSerialNumber
                FROM QuanotiaProducts product
                LEFT JOIN QuanotiaProductInstallations installation on installation.QuanotiaProductSn = product.QuanotiaProductSn and installation.InstallationEndDate is null
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ContextUserId) asn ON product.QuanotiaProductSn = asn.SerialNumber
                WHERE product.QuanotiaProductSn = @SerialNumber";

            // Unlike most user-scoped methods here, the user id is not checked up front; scoping
            // rests on the AllowedSerialNumbers join alone.
            InternalInverterWarranty data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalInverterWarranty>(
                Template,
                new { ContextUserId = userId, SerialNumber = serialNumber }).ConfigureAwait(false);

#pragma warning disable SA1118 // Parameter must not span multiple lines
            // The three checks run in order and each throws with a user-facing message, so the
            // method either returns true or throws; false is never returned.
            if (data == null)
            {
                throw new InvalidOperationException("It seems that the serial number you have entered cannot be found.");
            }

            // An inverter still in warranty cannot be used as a warranty replacement.
            if (data.IsInWarranty)
            {
                throw new InvalidOperationException("It seems that the serial number you have entered is in warranty.");
            }

            // A current installation that already names the inverter it replaces means this unit
            // is taken.
            if (!string.IsNullOrEmpty(data.ReplacementForSerialNumber))
            {
                throw new InvalidOperationException($"It seems that the serial number you have entered is already the replacement inverter for {data.ReplacementForSerialNumber}.");
            }
#pragma warning restore SA1118 // Parameter must not span multiple lines

            return true;
        }

        /// <summary>
        /// Gets the model information.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>Model information.</returns>
        /// <exception cref="UnauthorizedAccessException">if data not found.</exception>
        public async Task<(ModelInfo, DesiredAndReported)> GetModelInfoAsync(string userId, string serialNumber)
        {
            // The user id is checked before the query so that an empty id cannot reach the
            // AllowedSerialNumbers function.
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

#pragma warning disable SA1118 // Parameter must not span multiple lines
            // The device and settings joins are left joins, so a product without a device row
            // still returns a row with null Desired and Reported; only the inner security join can
            // remove it.
            const string Template = @"
                SELECT 
                  JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , settings.DesiredDeviceSettings as Desired
                , settings.ReportedDeviceSettings as Reported
                FROM QuanotiaProducts product 
                --LEFT JOINS because ROSS1 AND ROSS2
                LEFT JOIN Device device on device.SerialNumber = product.QuanotiaProductSn  AND device.ApplicationName = 'Ross'
                LEFT JOIN DeviceSettings settings on settings.DeviceId = device.Id
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ContextUserId) asn ON product.QuanotiaProductSn = asn.SerialNumber
                WHERE QuanotiaProductSn = @SerialNumber";

            InternalModelInfo data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalModelInfo>(
                Template,
                new { ContextUserId = userId, SerialNumber = serialNumber }).ConfigureAwait(false);
#pragma warning restore SA1118 // Parameter must not span multiple lines

            // A missing row is reported as unauthorized, because the security join makes "not
            // found" and "not allowed" look the same.
            if (data == null)
            {
                throw new UnauthorizedAccessException("Model info not found for '" + serialNumber);
            }

            DesiredAndReported desiredAndReported = new DesiredAndReported(data.Desired, data.Reported);

            // Hardware model is resolved from serial number, settings and the status model name
            // together, so it can still be determined when the status JSON carries no model name.
            var hardwareModel = CommonFunctions.GetHardwareModel(serialNumber, desiredAndReported, data.ModelName);

            // The settings are returned with the model info so callers that need both do not have
            // to query again.
            return (new ModelInfo(hardwareModel, data.FirmwareVersion), desiredAndReported);
        }

        /// <summary>
        /// Gets the desired and reported dynamic json.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>The desired and the reported device settings.</returns>
        public async Task<DesiredAndReportedString> GetDesiredAndReported(string serialNumber)
        {
#pragma warning disable SA1118 // Parameter must not span multiple lines
            // Same shape as the model info query but without the security join, so any serial
            // number is readable.
            const string Template = @"
                SELECT 
                  JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , settings.DesiredDeviceSettings as Desired
                , settings.ReportedDeviceSettings as Reported
                FROM QuanotiaProducts product 
                --LEFT JOINS because ROSS1 AND ROSS2
                LEFT JOIN Device device on device.SerialNumber = product.QuanotiaProductSn  AND device.ApplicationName = 'Ross'
                LEFT JOIN DeviceSettings settings on settings.DeviceId = device.Id
                WHERE QuanotiaProductSn = @SerialNumber";

            InternalModelInfo data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalModelInfo>(
                Template,
                new { SerialNumber = serialNumber }).ConfigureAwait(false);
#pragma warning restore SA1118 // Parameter must not span multiple lines

            // A serial number with no product row gives null here, while the user-scoped
            // counterpart throws.
            if (data == null)
            {
                return null;
            }

            // The settings stay as raw strings; unlike GetModelInfoAsync, nothing is parsed here.
            DesiredAndReportedString desiredAndReported = new DesiredAndReportedString(data.Desired, data.Reported);

            return desiredAndReported;
        }

        /// <summary>
        /// Gets the identifier card asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>identify card object.</returns>
        public async Task<InverterIdentityCard> GetIdCardAsync(string userId, string serialNumber)
        {
            // Scoped only by the inner security join; the user id is not checked before the query.
            const string Template = @"
                SELECT 
                JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(product.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , product.HardwareConfig
                FROM QuanotiaProducts product 
                -- security
                INNER JOIN dbo.AllowedSerialNumbers(@ContextUserId) asn ON product.QuanotiaProductSn = asn.SerialNumber
                WHERE QuanotiaProductSn = @SerialNumber
                ";

            // The row is dereferenced without a null check, so a serial number the user cannot see
            // surfaces as an exception from this line's result being null.
            InternalInverterIdentityCard data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalInverterIdentityCard>(
                Template,
                new { ContextUserId = userId, SerialNumber = serialNumber }).ConfigureAwait(false);

            // The software version becomes null when it does not parse as a Version.
            return new InverterIdentityCard(serialNumber, data.ModelName, data.FirmwareVersion, Version.TryParse(data.SoftwareVersion, out var version) ? version : null, data.HardwareConfig);
        }

        /// <summary>
        /// Gets the identifier card asynchronous.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>identify card object.</returns>
        public async Task<InverterIdentityCard> GetIdCardTrustedAsync(string serialNumber)
        {
            // Unscoped form of the identity card query; any serial number in the products table is
            // readable.
            const string Template = @"
                SELECT 
                JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(product.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , product.HardwareConfig
                FROM QuanotiaProducts product 
                WHERE QuanotiaProductSn = @SerialNumber
                ";

            // A missing product yields a null row, handled below.
            InternalInverterIdentityCard data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalInverterIdentityCard>(
                Template,
                new { SerialNumber = serialNumber }).ConfigureAwait(false);

            // Every field goes through null-conditional access, so an unknown serial number gives
            // a card carrying only the serial number with all other fields null instead of
            // throwing.
            return new InverterIdentityCard(serialNumber, data?.ModelName, data?.FirmwareVersion, (data?.SoftwareVersion != null && Version.TryParse(data?.SoftwareVersion, out var version)) ? version : null, data?.HardwareConfig);
        }

        /// <summary>
        /// Gets the identity card with models display name.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <returns>the <see cref="InverterIdCardWithDisplay"/>.</returns>
        /// <exception cref="ArgumentNullException">serialNumber is null.</exception>
        public async Task<InverterIdCardWithDisplay> GetIdCardWithDisplayTrustedAsync(string serialNumber)
        {
            // Empty and whitespace-only serial numbers are rejected along with null, all as
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            // The HardwareModel join is a left join, so products whose model name has no entry
            // still return a row with a null display name.
            const string Template = @"
                SELECT 
                JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(pro.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , pro.HardwareConfig
                , hwm.DisplayName AS ModelDisplayName
                FROM QuanotiaProducts pro 
                LEFT JOIN dbo.HardwareModel hwm
                ON hwm.[Name] = JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.ModelName')
                WHERE pro.QuanotiaProductSn = @SerialNumber
                ";

            // No security join and no user id; every caller gets the row.
            InternalInverterIdCardWithDisplay data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalInverterIdCardWithDisplay>(
                Template,
                new { SerialNumber = serialNumber }).ConfigureAwait(false);

            // The internal row converts itself, attaching the requested serial number.
            return data.GetInverterIdCardWithDisplay(serialNumber);
        }

        /// <summary>
        /// Gets the inverter info and settings asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="asOf">optional restore (history) time.</param>
        /// <returns>Inverter info and settings.</returns>
        /// <exception cref="UnauthorizedAccessException">No rows found for serial number and therefore user has no access.</exception>
        public async Task<DeviceInfoAndSettings> GetDeviceInfoAndSettings(string userId, string serialNumber, DateTime? asOf = null)
        {
            // An empty user id is rejected here; the shared worker would otherwise read a null
            // user id as "no security join".
            if (string.IsNullOrEmpty(userId))
            {
                throw new UnauthorizedAccessException();
            }

            // Passing a non-null user id makes the worker add the AllowedSerialNumbers join.
            return await this.DoGetDeviceInfoAndSettingsAsync(userId, serialNumber, asOf)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the inverter info and settings asynchronous without any access control.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="asOf">optional restore (history) time.</param>
        /// <returns>Inverter info and settings.</returns>
        public Task<DeviceInfoAndSettings> GetDeviceInfoAndSettingsTrustedAsync(string serialNumber, DateTime? asOf = null) =>
            this.DoGetDeviceInfoAndSettingsAsync(null, serialNumber, asOf);

        /// <summary>
        /// Shared by the user-scoped and trusted entry points; a null user id is what switches the
        /// security join off.
        /// </summary>
        private async Task<DeviceInfoAndSettings> DoGetDeviceInfoAndSettingsAsync(
            string userId,
            string serialNumber,
            DateTime? asOf = null)
        {
            // The "-- security" SQL comment runs to the end of its line, so the line break before
            // INNER JOIN must stay or the join itself would be commented out.
            var securityPart = userId == null
                ? string.Empty
                : @"-- security
                    INNER JOIN dbo.AllowedSerialNumbers(@ContextUserId) asn ON product.QuanotiaProductSn = asn.SerialNumber";

            // Assembled in order: products, device, explicit limits, then device settings (current
            // or historical), then the optional security join, then the WHERE. With asOf set, the
            // system-time clause reads DeviceSettings as they stood at that moment, letting
            // earlier settings be restored.
            string query = @"
                SELECT 
                product.QuanotiaProductSn
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(product.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(product.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , product.HardwareConfig
                , ds.DesiredDeviceSettings as Desired
                , ds.ReportedDeviceSettings as Reported
                , ds.DeviceSettingsIntent as Intent
                , explicits.MinOnGridSoC0to100
                , explicits.MaxOnGridSoC0to100
                , explicits.MinOffGridSoC0to100
                , explicits.MaxOffGridSoC0to100
                FROM QuanotiaProducts product
                --LEFT JOINS because ROSS1 AND ROSS2
                LEFT JOIN Device device on device.SerialNumber = product.QuanotiaProductSn  AND device.ApplicationName = 'Ross'
                LEFT JOIN ExplicitSettings explicits on product.QuanotiaProductSn = explicits.SerialNumber
                " +
                (asOf.HasValue
                    ? $"LEFT JOIN DeviceSettings FOR SYSTEM_TIME AS OF @RestoreDate ds ON device.Id = ds.DeviceId"
                    : $"LEFT JOIN DeviceSettings ds on ds.DeviceId = device.Id") + securityPart +
                $" WHERE QuanotiaProductSn = @SerialNumber";

            // RestoreDate is always bound but used only when asOf has a value; ContextUserId is
            // used only when the security part was added.
            InternalDeviceInfoAndSettings data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalDeviceInfoAndSettings>(
                query,
                new
                {
                    ContextUserId = userId,
                    SerialNumber = serialNumber,
                    RestoreDate = asOf,
                }).ConfigureAwait(false);

            // With the security join present, an inaccessible serial number looks the same as an
            // unknown one and is reported as unauthorized; the trusted path throws the same way
            // for an unknown serial.
            if (data == null)
            {
                throw new UnauthorizedAccessException("Data not found for '" + serialNumber);
            }

            // Wraps the raw desired and reported strings so they are passed on as Reported and
            // Desired below.
            DesiredAndReported desiredAndReported = new DesiredAndReported(data.Desired, data.Reported);
            // Intent is optional; an empty column gives null rather than a deserialization error.
            var deviceSettingsIntent = string.IsNullOrEmpty(data.Intent) ? null : JsonConvert.DeserializeObject<DeviceSettingsIntent>(data.Intent, Serialization.QuanotiaFormattedJsonSettings);

            // OTA registration serial numbers don't have ModelName, FirmwareVersion, SoftwareVersion, and HardwareConfig values yet
            var identityCard = new InverterIdentityCard(serialNumber, data.ModelName, data.FirmwareVersion, Version.TryParse(data.SoftwareVersion, out var version) ? version : null, data.HardwareConfig);

            // The explicit state-of-charge limits are passed along beside the settings; the
            // explicits join is a left join, so the columns may be null.
            return new DeviceInfoAndSettings(desiredAndReported.Reported, desiredAndReported.Desired, deviceSettingsIntent, identityCard, data.AsExplicitSettings());
        }

        /// <summary>
        /// Gets the inverter info and settings by device id asynchronous.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="asOf">optional restore (history) time.</param>
        /// <returns>Inverter info and settings.</returns>
        /// <exception cref="UnauthorizedAccessException">If no rows found for deviceId and therefore the user did not have access.</exception>
        public async Task<DeviceInfoAndSettings> GetDeviceInfoAndSettingsByDeviceTrustedAsync(string deviceId, DateTime? asOf = null)
        {
            // Starts from the Device table and left-joins the product, so a device whose serial
            // number has no product row still returns a row with product fields null. The WHERE
            // matches the DeviceId column, while DeviceSettings is joined on the Id column.
            string TemplateFormat = @"
                SELECT
                pro.QuanotiaProductSn
                , JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.ModelName') as ModelName
                , JSON_VALUE(pro.LatestSystemStatus, '$.Inverter.FirmwareVersion') as FirmwareVersion
                , REPLACE(REPLACE(JSON_VALUE(pro.LatestSystemStatus, '$.OuijaBoard.SoftwareVersion'), 'ROSS v', ''), ', ', '.') as SoftwareVersion
                , pro.HardwareConfig
                , dvs.DesiredDeviceSettings as Desired
                , dvs.ReportedDeviceSettings as Reported
                , dvs.DeviceSettingsIntent as Intent
                , explicits.MinOnGridSoC0to100
                , explicits.MaxOnGridSoC0to100
                , explicits.MinOffGridSoC0to100
                , explicits.MaxOffGridSoC0to100
                FROM dbo.Device dev
                LEFT JOIN dbo.QuanotiaProducts pro ON pro.QuanotiaProductSn = dev.SerialNumber
                LEFT JOIN ExplicitSettings explicits on pro.QuanotiaProductSn = explicits.SerialNumber
                " +
                (asOf.HasValue
                    ? $"LEFT JOIN DeviceSettings FOR SYSTEM_TIME AS OF @RestoreDate dvs ON dvs.DeviceId = dev.Id"
                    : $"LEFT JOIN DeviceSettings dvs ON dvs.DeviceId = dev.Id") + @"
                WHERE dev.DeviceId = @DeviceId
                AND dev.ApplicationName = 'ROSS';
            ";

            // There is no user id and no security join; any matching device row is returned.
            var data = await this.dataHelper.QuerySingleOrDefaultAsync<InternalDeviceInfoAndSettings>(
                TemplateFormat,
                new
                {
                    DeviceId = deviceId,
                    RestoreDate = asOf,
                }).ConfigureAwait(false);

            // No matching device row is reported as UnauthorizedAccessException, the same
            // exception type the serial-number lookups use.
            if (data == null)
            {
                throw new UnauthorizedAccessException("Data not found for device '" + deviceId);
            }

            // Wraps the raw desired and reported strings so they are passed on as Reported and
            // Desired below.
            DesiredAndReported desiredAndReported = new DesiredAndReported(data.Desired, data.Reported);
            // An empty intent column gives a null intent rather than a deserialization error.
            var deviceSettingsIntent = string.IsNullOrEmpty(data.Intent) ? null : JsonConvert.DeserializeObject<DeviceSettingsIntent>(data.Intent, Serialization.QuanotiaFormattedJsonSettings);

            // OTA registration serial numbers don't have ModelName, FirmwareVersion, SoftwareVersion and HardwareConfig values yet
            var identityCard = new InverterIdentityCard(data.QuanotiaProductSn, data.ModelName, data.FirmwareVersion, Version.TryParse(data.SoftwareVersion, out var version) ? version : null, data.HardwareConfig);

            // The serial number for the identity card comes from the product row, not from the
            // caller, because only the device id was supplied.
            return new DeviceInfoAndSettings(desiredAndReported.Reported, desiredAndReported.Desired, deviceSettingsIntent, identityCard, data.AsExplicitSettings());
        }

        /// <summary>
        /// "This hides in compatibility devices the fact that the daily caches will be incorrect in AC coupled mode". The logic for this checking is contained within the Repository property as well as this method so that it can be unit tested separately.
        /// </summary>
        /// <param name="family">The hardware family.</param>
        /// <param name="isInAcCoupledMode">Whether the power system is AC coupled.</param>
        /// <returns>whether to hide the notice.</returns>
        public static bool GetHasIncorrectLoadandPvDailyCacheValues(HardwareFamily family, bool isInAcCoupledMode)
        {
            // Both conditions must hold: any other family, or a compatibility device not in
            // AC-coupled mode, gives false.
            return family == HardwareFamily.CompatibilityDevice && isInAcCoupledMode;
        }

        /// <summary>
        /// Gets the display name for a given serial number.
        /// </summary>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="loggedInUserId">The user id.</param>
        /// <returns>The display name and model.</returns>
        public async Task<(string, string)> GetDisplayName(string serialNumber, string loggedInUserId)
        {
            // Parameters are passed in swapped order to match the callee's (userId, serialNumber)
            // signature; an empty user id or an inaccessible serial number therefore throws
            // UnauthorizedAccessException.
            var data = await this.GetInstallationSpecAsync(loggedInUserId, serialNumber).ConfigureAwait(false);
            // The null-conditional access only matters if the installation spec comes back null; a
            // missing row already throws upstream.
            string displayName = data?.GetDisplayName();
            // The second element is the hardware model's string form, returned alongside the
            // display name.
            return (displayName, data?.HardwareModel.ToString());
        }

        /// <summary>
        /// Shim for anything in Quanotia.API to use.
        /// </summary>
        /// <param name="modelInfo">What it says.</param>
        /// <param name="systemStatus">What it says.</param>
        /// <param name="s">What it says.</param>
        /// <returns>Battery capacity and source.</returns>
        public static (WattHour, string) GetBatteryCapacity(ModelInfo modelInfo, SystemStatus systemStatus, UnifiedElectricalSettings s)
        {
            // Delegates unchanged, so capacity and rating source match what the dashboard banner
            // computes.
            return CommonFunctions.GetBatteryCapacity(modelInfo, systemStatus, s);
        }
    }
}
