/*
 * Exercises the data layer's repositories, model properties and helpers with no database.
 * Repositories get a DataHelper that either hands back canned rows (RowsDataHelper), records
 * parameters and then runs the real query path (ParamsDataHelper), or is a plain DataHelper with
 * an empty connection string. For the last two, an InvalidOperationException from the connection
 * attempt shows that a call got past its argument and paging checks. The remaining tests build
 * models directly and check derived status, unit and date values. The static Clock is shared by
 * every repository built here, and the alerts test reads Dapper's process-wide SQL cache.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System;
using Dapper;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using NodaTime.Text;
using NodaTime;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.Product;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Contracts.ViewModels;
using Quanotia.Dashboard.Cumulative;
using Quanotia.Data.InternalModels;
using Quanotia.Data.Models;
using Quanotia.Data.Models.Telemetry;
using Quanotia.Data.Repositories;
using Quanotia.Data.Services;
using Quanotia.Data;
using Quanotia.HardwareConfigurations;
using Quanotia.Public.Api.Schedule;
using Quanotia.Subscriptions;
using Quanotia.Units;
using Quanotia.Utils;
using Xunit;

namespace Quanotia.Tests
{
    // Part 002: the data layer. SQL Server cannot run here, so the repositories get a DataHelper
    // whose query methods hand back the rows a test gives them; everything above the SQL runs as
    // the program runs it.
    public class QuanotiaDataTests
    {
        /// <summary>
        /// Answers every query with the rows it was given and remembers the last query and
        /// parameters. The empty connection string makes any query that does reach SQL Server fail
        /// at once.
        /// </summary>
        internal class RowsDataHelper : DataHelper
        {
            /// <summary>
            /// The same array answers every query a test makes, whatever T is asked for.
            /// Enumerable.Cast is lazy, so a row that is not a T throws InvalidCastException only
            /// when the repository enumerates the result.
            /// </summary>
            private readonly object[] rows;

            /// <summary>
            /// With no arguments, rows is an empty array, so every query yields an empty sequence.
            /// </summary>
            public RowsDataHelper(params object[] rows) : base(new QuanotiaServicesTests.Logger(), string.Empty)
            {
                this.rows = rows;
            }

            /// <summary>
            /// Each query or execute overwrites both properties, so a test must read them right
            /// after the call it checks.
            /// </summary>
            public string LastQuery { get; private set; }
            public object LastParam { get; private set; }

            /// <summary>
            /// Both query variants share Answer and ignore the cancellation token.
            /// </summary>
            public override Task<IEnumerable<T>> QueryAsync<T>(string query, object param, CancellationToken cancellationToken = default)
                => Answer<T>(query, param);

            public override Task<IEnumerable<T>> QueryAllAsync<T>(string query, object param, CancellationToken cancellationToken = default)
                => Answer<T>(query, param);

            /// <summary>
            /// Runs nothing and reports zero rows affected. The subscriber test reads the
            /// table-valued parameter back out of LastParam.
            /// </summary>
            public override Task<int> ExecuteAsync(string query, object param, CancellationToken cancellationToken = default)
            {
                LastQuery = query;
                LastParam = param;
                return Task.FromResult(0);
            }

            /// <summary>
            /// Returns an already completed task, so repository code that awaits it continues
            /// synchronously.
            /// </summary>
            private Task<IEnumerable<T>> Answer<T>(string query, object param)
            {
                LastQuery = query;
                LastParam = param;
                return Task.FromResult(rows.Cast<T>());
            }
        }

        // Job 6: pairing status of serial "S1" and device "D1" from (product, device serial,
        // device id) rows, written "product,serial,device;..." with "-" for null.
        [Theory]
        [InlineData("", PairingStatus.SerialNumberDoesNotExist)]
        [InlineData("S1,S1,D1", PairingStatus.ValidPairing)]
        [InlineData("S1,-,-", PairingStatus.DeviceIdDoesNotExist)]
        [InlineData("S1,S1,D2;-,S3,D1", PairingStatus.SerialNumberAlreadyPaired)]
        [InlineData("S1,S1,D2", PairingStatus.SerialNumberAlreadyPaired)]
        [InlineData("S1,-,-;-,S2,D1", PairingStatus.NotPaired)]
        public async Task RossPairingIsReadFromTheMatchingRows(string rows, PairingStatus expected)
        {
            // A "-" field becomes null, which stands for a missing product or device in a row.
            string Value(string v) => v == "-" ? null : v;
            // RemoveEmptyEntries turns "" into zero rows, which is the SerialNumberDoesNotExist
            // case. Each row is boxed as a three-string tuple, so the repository's query must ask
            // for that tuple type for Answer's cast to succeed.
            var tuples = rows.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(r => r.Split(','))
                .Select(r => (object)(Value(r[0]), Value(r[1]), Value(r[2])))
                .ToArray();
            var repository = new DeviceManagementRepository(new RowsDataHelper(tuples), null);

            // Example: "S1,S1,D2" has serial S1 paired with D2 rather than D1, so the expected
            // answer is SerialNumberAlreadyPaired. "S1,-,-;-,S2,D1" has S1 unpaired and D1 held by
            // S2, and the expected answer is NotPaired.
            Assert.Equal(expected, await repository.GetRossPairingsTrustedAsync("S1", "D1"));
        }

        // Job 5: batch reference data cached for every device of a batch is served without the
        // database; a device that is not cached goes to it (here an unset connection string).
        [Fact]
        public async Task CachedBatchReferenceDataIsServedWithoutTheDatabase()
        {
            // An in-process IDistributedCache, so cached entries live only for this test.
            var cache = new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions()));
            // The key comes from RepositoryCacheUtil and must match the key the repository looks
            // up for D1, or the lookup would fall through to the database.
            await cache.SetAsync(RepositoryCacheUtil.GetBatchReferenceDataCacheKey("D1"), new BatchReferenceData { DeviceId = "D1" }, new DistributedCacheEntryOptions());
            var repository = new BatchTelemetryProcessorRepository(new QuanotiaServicesTests.Logger(), new BatchTelemetryProcessRepositoryConfiguration(string.Empty, 5), cache);

            var data = await repository.GetBatchReferenceDataAsync(new List<DeviceAndEdgeIds> { new DeviceAndEdgeIds("E1", "D1") });

            Assert.Equal("D1", data.Single().DeviceId);
            // D2 was never cached, so the call opens a connection with an empty connection string,
            // and SqlConnection refuses that with InvalidOperationException.
            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.GetBatchReferenceDataAsync(new List<DeviceAndEdgeIds> { new DeviceAndEdgeIds("E2", "D2") }));
        }

        // Job 14: product and site status.
        [Theory]
        [InlineData(false, true, true, true, ProductStatus.Not_Registered)]
        [InlineData(true, true, true, true, ProductStatus.Pending_Installation)]
        [InlineData(true, false, false, true, ProductStatus.Off_Communications)]
        [InlineData(true, false, true, true, ProductStatus.Online)]
        [InlineData(true, false, true, false, ProductStatus.Offline)]
        public void ProductStatusFollowsRegistrationPendingAndInternet(bool registered, bool pending, bool internet, bool online, ProductStatus expected)
        {
            // Per the cases: an unregistered product is Not_Registered whatever else is set, and a
            // pending one is Pending_Installation. A product not expected to have internet is
            // Off_Communications even while online. Only then does IsOnline choose Online or
            // Offline.
            var product = new ProductInfo { IsRegistered = registered, IsPending = pending, IsSupposedToHaveInternetConnection = internet, IsOnline = online };

            Assert.Equal(expected, product.ProductStatus);
        }

        // Coordinates are stored as text with a dot, so they read the same on a machine whose
        // culture writes decimals with a comma.
        [Fact]
        public void ProductCoordinatesAreReadTheSameInEveryCulture()
        {
            // CurrentCulture belongs to the thread, so it is saved here and restored in finally,
            // keeping de-DE from leaking into later tests on the same thread.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so culture-sensitive parsing of "-33.8688" would
            // not give -33.8688.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var address = new ProductInfo { Latitude = "-33.8688", Longitude = "151.2093" }.InstallationAddress;

                Assert.Equal((-33.8688m, 151.2093m), (address.Latitude, address.Longitude));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Expected site results: a default, unregistered product makes the site Not_Registered,
        /// and any pending product makes it Pending_Installation. A lone product without internet
        /// gives Off_Communications. One offline product among internet products gives Offline. An
        /// online product beside an online one without internet still gives Online.
        /// </summary>
        [Fact]
        public void SiteStatusComesFromAllItsProducts()
        {
            ProductInfo Product(bool pending, bool internet, bool online) =>
                new ProductInfo { IsRegistered = true, IsPending = pending, IsSupposedToHaveInternetConnection = internet, IsOnline = online };
            // Builds a site whose Products list holds exactly the given products.
            CollatedSiteProductInfo Site(params ProductInfo[] products) => new CollatedSiteProductInfo { Products = products.ToList() };

            Assert.Equal(ProductStatus.Not_Registered, Site(new ProductInfo()).ProductStatus);
            Assert.Equal(ProductStatus.Pending_Installation, Site(Product(false, true, true), Product(true, true, true)).ProductStatus);
            Assert.Equal(ProductStatus.Off_Communications, Site(Product(false, false, true)).ProductStatus);
            Assert.Equal(ProductStatus.Offline, Site(Product(false, true, true), Product(false, true, false)).ProductStatus);
            Assert.Equal(ProductStatus.Online, Site(Product(false, true, true), Product(false, false, true)).ProductStatus);
        }

        /// <summary>
        /// The real system clock, shared by every repository these tests build. No assertion
        /// compares against the current time.
        /// </summary>
        private static readonly IClock Clock = SystemClock.Instance;

        // Job 1: the site repository's DTO mapping, argument checks and local dates.
        [Fact]
        public async Task SiteInformationRowsBecomePublicDtos()
        {
            var row = new SiteProductInformationInternalDto
            {
                InverterSerialNumber = "SN1", InverterModelName = "SH5000", InverterInstallDate = new DateTime(2024, 3, 4),
                TotalPvSizekW = 6.6m, SolarPanelManufacturer = "Panels", DesiredVersion = 7, HardwareConfigurationName = "HC",
                MinOnGridSoC0to100 = 10, MaxOffGridSoC0to100 = 90,
            };
            // The one canned row answers the repository's query.
            var repository = new SiteRepository(Clock, new RowsDataHelper(row));

            var dto = (await repository.GetSiteInformationAsync("user", "SITE", CancellationToken.None)).Single();

            // DesiredVersion is a nullable long, hence 7L and .Value.
            Assert.Equal(("SN1", "SH5000", new DateTime(2024, 3, 4), 6.6m, "Panels", 7L, "HC"),
                (dto.InverterSerialNumber, dto.InverterModelName, dto.InverterInstallDate, dto.TotalPvSizekW, dto.SolarPanelManufacturer, dto.DesiredVersion.Value, dto.HardwareConfigurationName));
            // Only MinOnGrid and MaxOffGrid were set on the row. They arrive in their own fields,
            // and the two unset limits stay null, so a swapped mapping would show here.
            Assert.Equal((10, null, null, 90), (dto.ExplicitSettings.MinOnGridSoC0to100, dto.ExplicitSettings.MaxOnGridSoC0to100, dto.ExplicitSettings.MinOffGridSoC0to100, dto.ExplicitSettings.MaxOffGridSoC0to100));
        }

        [Fact]
        public async Task SiteQueriesNeedAUserAndAPageUnderTheLimit()
        {
            // No rows, so any query that does run returns empty.
            var repository = new SiteRepository(Clock, new RowsDataHelper());

            // An empty or null user id is refused with UnauthorizedAccessException, whichever
            // query method is called.
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => repository.GetSites("", 0, 10));
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => repository.GetEnergyDataFromSerialNumberAsync(null, "SN"));
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => repository.GetBatteryInfo("", "SITE"));
            await Assert.ThrowsAsync<UnauthorizedAccessException>(() => repository.GetSitesForConsumerAppAsync("", 0, 10, CancellationToken.None));
            // The exception message is compared exactly, so rewording it breaks this test.
            Assert.Equal("'pageSize' must be <= 1000", (await Assert.ThrowsAsync<Exception>(() => repository.GetSites("user", 1000, 10))).Message);
            // An empty user here gives an empty list or null rather than an exception, unlike the
            // calls above.
            Assert.Empty(await repository.GetSiteProducts("SITE", ""));
            Assert.Null(await repository.GetLatestDynamicEnergyDataForSerialNumberAsync("user", ""));
        }

        // The paged queries name their page size as DataHelper reads it, so they get past its
        // paging checks and reach the database (here an unset connection string).
        [Fact]
        public async Task PagedSiteQueriesPassThePagingChecks()
        {
            // A real DataHelper, so a query that passes the checks fails only when SqlConnection
            // rejects the empty connection string.
            var repository = new SiteRepository(Clock, new DataHelper(new QuanotiaServicesTests.Logger(), string.Empty));
            // The keyword contains a percent sign, a LIKE wildcard in SQL Server. The call must
            // still get through to the connection attempt.
            var request = new AppDashboardPageSiteReqDto { Keyword = "50%", Page = 1, PageSize = 20 };

            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.GetSites("user", 2, 25));
            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.GetSitesForConsumerAppAsync("user", 0, 10, CancellationToken.None));
            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.GetPageSitesForConsumerAppAsync("user", request, CancellationToken.None));
            await Assert.ThrowsAsync<InvalidOperationException>(() => repository.GetLatestDynamicEnergyDataForSerialNumbersAsync("user", new[] { "SN" }));
            await Assert.ThrowsAsync<InvalidOperationException>(() => new ProductProcessingRepository(new QuanotiaServicesTests.Logger(), string.Empty).GetProductProcessingConfigurationAsync("SN"));
            var unpaged = new DataHelper(new QuanotiaServicesTests.Logger(), string.Empty);
            // An Offset without a PageSize is refused with ArgumentException before any
            // connection, even with an ORDER BY present.
            await Assert.ThrowsAsync<ArgumentException>(() => unpaged.QueryAsync<string>("SELECT 1 ORDER BY 1", new { Offset = 0 }));
            // Offset and PageSize without an ORDER BY are refused as well, so paging needs all
            // three.
            await Assert.ThrowsAsync<ArgumentException>(() => unpaged.QueryAsync<string>("SELECT 1", new { Offset = 0, PageSize = 1 }));
        }

        /// <summary>Remembers the parameters and runs DataHelper's own query, paging checks and all.</summary>
        internal class ParamsDataHelper : DataHelper
        {
            /// <summary>
            /// The empty connection string makes base.QueryAsync fail at the connection once its
            /// checks pass.
            /// </summary>
            public ParamsDataHelper() : base(new QuanotiaServicesTests.Logger(), string.Empty) { }

            public object LastParam { get; private set; }

            /// <summary>
            /// LastParam is recorded before delegating, so it survives the exception the base call
            /// throws.
            /// </summary>
            public override Task<IEnumerable<T>> QueryAsync<T>(string query, object param, CancellationToken cancellationToken = default)
            {
                LastParam = param;
                return base.QueryAsync<T>(query, param, cancellationToken);
            }
        }

        // The alerts page binds a row offset under the name DataHelper reads, so page 3 of 25
        // skips 75 rows and the query reaches the database with the paging clause appended.
        [Fact]
        public async Task TheAlertsPageIsPagedByRowOffset()
        {
            var dataHelper = new ParamsDataHelper();

            await Assert.ThrowsAsync<InvalidOperationException>(() => new AlertsRepository(new QuanotiaServicesTests.Logger(), dataHelper).GetAlertsAsync(3, 25));

            // An anonymous type's ToString lists properties in declaration order, so this checks
            // their names, order and values: 3 × 25 = 75 rows skipped.
            Assert.Equal("{ Offset = 75, PageSize = 25 }", dataHelper.LastParam.ToString());
            // Dapper's SQL cache is process-wide and holds queries from any test, so the alerts
            // query is picked out by its text. The test relies on Dapper having cached the command
            // before the failed connection open.
            Assert.Contains(SqlMapper.GetCachedSQL(), cached => cached.Item2.Contains("FROM Alert") && cached.Item2.EndsWith("DESC OFFSET @Offset ROWS FETCH NEXT @PageSize ROWS ONLY"));
        }

        // A user id that matches no user gives no data.
        [Fact]
        public async Task AnUnknownUserHasNoData()
        {
            // With no rows returned, the repository gives null rather than an empty object.
            Assert.Null(await new UserRepository(new RowsDataHelper()).GetUserDataAsync("nobody"));
        }

        [Fact]
        public void TheLocalDateAtASiteFollowsItsWindowsTimeZone()
        {
            // "E. Australia Standard Time" is UTC+10 without daylight saving, so 15:00 UTC on 1
            // January is 01:00 on 2 January locally.
            var date = SiteRepository.GetLocalDateFromBclTimeZone(InstantPattern.General.Parse("2024-01-01T15:00:00Z").Value, "E. Australia Standard Time");

            Assert.Equal("2024-01-02", LocalDatePattern.Iso.Format(date));
            // An empty zone id is refused with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => SiteRepository.GetLocalDateFromBclTimeZone(Instant.FromUnixTimeSeconds(0), ""));
        }

        [Theory]
        [InlineData("5.5", null, "abc", 5500)]
        [InlineData(null, "", "x", null)]
        public void PvSizeAddsTheArraysThatParse(string pv1, string pv2, string pv3, int? expectedW)
        {
            // The values are read as kilowatts: "5.5" gives 5500 W. Null, empty and unparsable
            // strings are skipped. When none parse, the total is null, not zero.
            var details = new InstallationDetails { PVSize1 = pv1, PVSize2 = pv2, PVSize3 = pv3 };

            // The null-conditional keeps a missing total null instead of converting it.
            Assert.Equal(expectedW, details.GetPVSizeTotalW()?.AsInt(Watt.Unit));
        }

        // Job 2: device specification helpers.
        [Theory]
        [InlineData("SH5000", null, null, "AB123456XXXXXXXX", HardwareModel.SH5000)]
        [InlineData(null, "SH4600", "SH5000", "AB123456XXXXXXXX", HardwareModel.SH4600)]
        [InlineData(null, null, "SH5000", "AB1234560624XXXX", HardwareModel.SH5000)]
        [InlineData(null, null, " ", "AB1234560050XXXX", HardwareModel.SH4600)]
        [InlineData(null, null, null, "SHORT", HardwareModel.Unknown)]
        public void TheHardwareModelComesFromSettingsThenTelemetryThenTheSerialNumber(string desired, string reported, string telemetry, string serial, HardwareModel expected)
        {
            // Builds twin JSON with inverter.modelName. A null model gives null settings, as
            // though the twin had none.
            string Settings(string model) => model == null ? null : "{\"inverter\":{\"modelName\":\"" + model + "\"}}";
            var settings = new DesiredAndReported(Settings(desired), Settings(reported));

            // Per the cases: the desired setting wins over reported, and reported wins over
            // telemetry. Telemetry is used when both settings are absent. Whitespace telemetry is
            // ignored, so the model comes from the serial number. The five-character "SHORT" gives
            // Unknown.
            Assert.Equal(expected, CommonFunctions.GetHardwareModel(serial, settings, telemetry));
        }

        [Fact]
        public void ModelInfoAndBatteryCapacityComeFromTelemetryFirst()
        {
            var status = new SystemStatus { Inverter = new InverterStatus { ModelName = "SH5000", FirmwareVersion = "12.5" }, Battery = new BatteryStatus { RatedCapacity = 9600 } };

            // Both settings are null, so the model can come only from telemetry.
            var modelInfo = CommonFunctions.ExtractModelInfo(status, new DesiredAndReported((string)null, null));
            var (capacity, source) = CommonFunctions.GetBatteryCapacity(modelInfo, status, null);

            Assert.Equal(HardwareModel.SH5000, modelInfo.HardwareModel);
            // The capacity is taken from Battery.RatedCapacity, and the source label
            // "SystemStatus" tells callers where it came from.
            Assert.Equal(((WattHour)9600, "SystemStatus"), (capacity, source));
        }

        [Theory]
        [InlineData(HardwareFamily.CompatibilityDevice, true, true)]
        [InlineData(HardwareFamily.CompatibilityDevice, false, false)]
        [InlineData(HardwareFamily.Unknown, true, false)]
        public void DailyCachesAreWrongOnlyForAcCoupledCompatibilityDevices(HardwareFamily family, bool acCoupled, bool expected)
        {
            // Only a CompatibilityDevice that is AC-coupled is reported as having wrong daily load
            // and PV cache values.
            Assert.Equal(expected, SpecificationRepository.GetHasIncorrectLoadandPvDailyCacheValues(family, acCoupled));
        }

        // Job 3: a schedule's public mode is mapped before anything else; modes that cannot be
        // scheduled are refused there, the others go on to look up the device.
        [Theory]
        [InlineData(InverterModeValuePublic.ExportPower, typeof(InvalidOperationException))]
        [InlineData(InverterModeValuePublic.Default, typeof(ArgumentException))]
        public async Task OnlySchedulableModesReachTheDevice(InverterModeValuePublic mode, Type expected)
        {
            // One DataHelper serves all three repositories, so any query fails at the empty
            // connection string.
            var dataHelper = new DataHelper(new QuanotiaServicesTests.Logger(), string.Empty);
            // Every Hubs update throws NotSupportedException, so a mode that reached the twin
            // update would show that type instead.
            var repository = new ScheduleRepository(new Hubs(), new QuanotiaServicesTests.Logger(), dataHelper, new ScheduleRepositorySettings { SchedulesRemoveOlderThanHours = 24 },
                Clock, new SpecificationRepository(dataHelper), new SiteRepository(Clock, dataHelper));
            var request = new CreateScheduleRequestBySerialNumberDto("SN", null, DateTime.UtcNow, TimeSpan.FromHours(1), new QuanotiaPowerModeDto(mode, 1000));

            // Record.ExceptionAsync captures the exception, letting one theory expect different
            // types.
            var exception = await Record.ExceptionAsync(() => repository.CreateScheduleBySerialNumberTrustedAsync("user", "SN", request));

            // Assert.IsType needs the exact type, so a subclass such as ArgumentNullException
            // would not match ArgumentException.
            Assert.IsType(expected, exception);
        }

        /// <summary>
        /// Acts as both factory and twin service, returning itself for any cloud platform. Every
        /// update method throws.
        /// </summary>
        internal class Hubs : IHubServiceNetFactory, IDeviceTwinUpdateService
        {
            public IDeviceTwinUpdateService GetHubService(CloudPlatformType cloudPlatformName = CloudPlatformType.Azure) => this;
            public Task RemoveDesiredPropertiesByPathAsync(string deviceId, string path) => throw new NotSupportedException();
            public Task UpdateDesiredPropertiesByPathAsync(string deviceId, string path, string twinJsonPatch) => throw new NotSupportedException();
            public Task UpdateDesiredPropertiesAsync(string deviceId, string fullTwinJson) => throw new NotSupportedException();
        }

        // Job 4: new subscriber states are written as one table-valued parameter; a state whose
        // row cannot be built is left out and the rest are still written.
        [Fact]
        public async Task SubscriberStatesAreWrittenAsOneTable()
        {
            var dataHelper = new RowsDataHelper();
            var repository = new SubscriptionApiRepository(new QuanotiaServicesTests.Logger(), Clock, dataHelper);
            var site = Guid.NewGuid();
            var actioned = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);

            // The first state carries a Guid site id. The second carries "not a guid", which
            // cannot go into the SiteId column.
            await repository.AddNewStatesTrusted(new List<SubscriberStateProgressionDto>
            {
                new SubscriberStateProgressionDto(3, "SITE", site, null, null, null, "QuanotiaOnboarded", null, null, actioned),
                new SubscriberStateProgressionDto(4, "SITE", "not a guid", null, null, null, SubscriptionState.Inactive, "x", null, null),
            }, priorStateActioned: true);

            // The table must be bound under the name SubscriptionStates with the SQL Server table
            // type dbo.SubscriptionStateAggregate.
            var table = TableParameter(dataHelper.LastParam, "SubscriptionStates", "dbo.SubscriptionStateAggregate");
            // Single proves the unbuildable second state was dropped while the first was still
            // written.
            var row = table.Rows.Cast<DataRow>().Single();
            // DataRow cells hold DBNull.Value for nulls, so unset fields compare against
            // DBNull.Value, not null.
            Assert.Equal((site, 3, DBNull.Value, "QuanotiaOnboarded", DBNull.Value, actioned),
                (row["SiteId"], row["SubscriberId"], row["SiteSubscriberStateId"], row["State"], row["StateData"], row["ActionedAtUtc"]));
            // CreatedAtUtc is filled by the repository, and only its type is checked.
            Assert.IsType<DateTime>(row["CreatedAtUtc"]);
            // The flag travels as a separate property of the parameter object beside the table,
            // read here by reflection.
            Assert.True((bool)dataHelper.LastParam.GetType().GetProperty("PriorStateActioned").GetValue(dataHelper.LastParam));

            // This call replaces LastParam, so the table is read again from the new parameter.
            await repository.MarkStatesAsActionedTrusted(new List<SubscriberStateActionedDto> { new SubscriberStateActionedDto(12, actioned, null) });

            row = TableParameter(dataHelper.LastParam, "SubscriptionActions", "dbo.SubscriptionActionAggregate").Rows.Cast<DataRow>().Single();
            Assert.Equal((12, actioned, DBNull.Value), (row["SiteSubscriberStateId"], row["ActionedAtUtc"], row["StateData"]));
        }

        /// <summary>
        /// Lets Dapper add the table-valued parameter to a command, as it does before running the
        /// query, and reads the table back from it.
        /// </summary>
        private static DataTable TableParameter(object param, string name, string typeName)
        {
            // A command with no connection, used only to collect the parameter Dapper adds.
            var command = new SqlCommand();
            ((SqlMapper.ICustomQueryParameter)param.GetType().GetProperty(name).GetValue(param)).AddParameter(command, name);
            // Assumes AddParameter adds exactly one parameter.
            var parameter = command.Parameters[0];
            Assert.Equal(typeName, parameter.TypeName);
            return (DataTable)parameter.Value;
        }

        // Job 14: site status models built from a system status.
        [Fact]
        public void CsipMeterDataSumsActivePhasesWhenGridTotalsAreMissing()
        {
            // The second phase has zero voltage, and the grid carries no totals of its own.
            var status = new SystemStatus
            {
                Epoch = 1700000000,
                Grid = new GridStatus { Phases = new List<GridPhase> { new GridPhase { V = 240, F = 50, P = 1500 }, new GridPhase { V = 0, P = 200 }, new GridPhase { V = 239, P = -300, Q = 40 } } },
                Inverter = new InverterStatus { InverterP = 800 },
            };

            var meter = new CsipMeterData(status, false, null);
            // The three phases are reported as one.
            var phase = meter.MeterPhaseData.Single();

            Assert.Equal((1700000000L, 1700000000L, false), (meter.StartEpoch, meter.EndEpoch, meter.IsDeenergized));
            Assert.Equal((SystemStatusEnums.PVStatusValue.Invalid, SystemStatusEnums.BatteryStatusValue.Invalid), (meter.PVStatus, meter.BatteryStatus));
            Assert.Equal(((WattHour)0, (WattHour)0), (meter.RemainingBatteryCapacity, meter.UsableBatteryCapacity));
            // Real power is 1500 + (-300) = 1200: the zero-voltage phase's 200 is left out.
            // Reactive power 40 comes from the third phase, and DER real power 800 comes from
            // InverterP.
            Assert.Equal((240m, 50m, 1200m, 40m, 800m, 40m), (phase.SiteVoltage.Value, phase.SiteFrequency.Value, phase.SiteRealPower.Value, phase.SiteReactivePower.Value, phase.DerRealPower.Value, phase.DerReactivePower.Value));
            // Passing true with a null third argument is refused, as is a null status.
            Assert.Throws<ArgumentNullException>(() => new CsipMeterData(status, true, null));
            Assert.Throws<ArgumentNullException>(() => new CsipMeterData(null, false, null));
        }

        [Theory]
        [InlineData(SystemStatusEnums.InverterModeValue.SIOFF, null, true)]
        [InlineData(SystemStatusEnums.InverterModeValue.SF_STANDBY, null, true)]
        [InlineData(null, null, false)]
        [InlineData(SystemStatusEnums.InverterModeValue.SIOFF, "Ross v2, 1, 0", true)]
        [InlineData(SystemStatusEnums.InverterModeValue.SF_STANDBY, "Ross v2, 1, 0", false)]
        public void AnInverterIsDeenergisedInItsPassiveMode(SystemStatusEnums.InverterModeValue? mode, string rossVersion, bool expected)
        {
            // Per the cases: SIOFF is de-energised with or without a Ross version. SF_STANDBY
            // counts only when no version is given, and a null mode is never de-energised.
            Assert.Equal(expected, CsipMeterData.IsDeenergizeMode(mode, rossVersion == null ? null : new RossVersion(rossVersion)));
        }

        [Fact]
        public async Task DailyChartDebugBalancesOnlyDaysWithConsumption()
        {
            // Day one has full figures, while day two has only an export of 1 kWh and no
            // consumption.
            var products = new QuanotiaServicesTests.ProductDb
            {
                PvSize = 5000,
                DailySiteData = new List<DailySiteDataBigDto>
                {
                    new DailySiteDataBigDto { Day = new DateTime(2024, 1, 1), ConsumptionkWh = 10, ExportkWh = 2, ImportkWh = 4, GenerationkWh = 8 },
                    new DailySiteDataBigDto { Day = new DateTime(2024, 1, 2), ExportkWh = 1 },
                },
            };

            var days = (await DataServiceHelper.GetDailyChartDebugAsync(products, "user", "SN", new LocalDate(2024, 1, 1), new LocalDate(2024, 1, 2),
                BalancingMethods.FixedGrid, null, (WattHour)100, CancellationToken.None)).Data.ToList();

            // A PvSize of 5000 is expected to give a maximum possible output of 60000 Wh.
            Assert.Equal((WattHour)60000, await DataServiceHelper.GetMaximumPossiblePVOutputWhAsync(products, "SN"));
            Assert.Equal(new LocalDate(2024, 1, 1), days[0].Day);
            Assert.NotNull(days[0].ConsumptionkWh);
            // With no consumption, day two is not balanced and its consumption stays null.
            Assert.Null(days[1].ConsumptionkWh);
            // The raw export of 1 kWh is still carried through as ExportDbkWh on the unbalanced
            // day.
            Assert.Equal(1, days[1].ExportDbkWh);
        }
    }
}
