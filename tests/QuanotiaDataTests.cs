using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Contracts.DeviceManagement;
using Quanotia.Contracts.Metrics;
using Quanotia.Contracts.Product;
using Quanotia.Data;
using Quanotia.Data.Models;
using Quanotia.Data.Repositories;
using Quanotia.Extensions.Logging;
using Xunit;

namespace Quanotia.Tests
{
    // Part 002: the data layer. SQL Server cannot run here, so the repositories get a DataHelper
    // whose query methods hand back the rows a test gives them; everything above the SQL runs as
    // the program runs it.
    public class QuanotiaDataTests
    {
        internal class NullRbLogger : IRbLogger
        {
            public void TrackTrace(string message, LogSeverityLevel severityLevel, IDictionary<string, string> properties) { }
            public void TrackTrace(string message, IDictionary<string, string> properties) { }
            public void TrackTrace(string message, LogSeverityLevel severityLevel) { }
            public void TrackDependency(string dependencyTypeName, string target, string dependencyName, string data, DateTimeOffset startTime, TimeSpan duration, string resultCode, bool success) { }
            public void TrackMetric(MetricTelemetry mt) { }
        }

        /// <summary>
        /// Answers every query with the rows it was given and remembers the last query and
        /// parameters. The empty connection string makes any query that does reach SQL Server fail
        /// at once.
        /// </summary>
        internal class RowsDataHelper : DataHelper
        {
            private readonly object[] rows;

            public RowsDataHelper(params object[] rows) : base(new NullRbLogger(), string.Empty)
            {
                this.rows = rows;
            }

            public string LastQuery { get; private set; }
            public object LastParam { get; private set; }

            public override Task<IEnumerable<T>> QueryAsync<T>(string query, object param, CancellationToken cancellationToken = default)
                => Answer<T>(query, param);

            public override Task<IEnumerable<T>> QueryAllAsync<T>(string query, object param, CancellationToken cancellationToken = default)
                => Answer<T>(query, param);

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
        [InlineData("S1,-,-;-,S2,D1", PairingStatus.NotPaired)]
        public async Task RossPairingIsReadFromTheMatchingRows(string rows, PairingStatus expected)
        {
            string Value(string v) => v == "-" ? null : v;
            var tuples = rows.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(r => r.Split(','))
                .Select(r => (object)(Value(r[0]), Value(r[1]), Value(r[2])))
                .ToArray();
            var repository = new DeviceManagementRepository(new RowsDataHelper(tuples), null);

            Assert.Equal(expected, await repository.GetRossPairingsTrustedAsync("S1", "D1"));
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
            var product = new ProductInfo { IsRegistered = registered, IsPending = pending, IsSupposedToHaveInternetConnection = internet, IsOnline = online };

            Assert.Equal(expected, product.ProductStatus);
        }

        [Fact]
        public void SiteStatusComesFromAllItsProducts()
        {
            ProductInfo Product(bool pending, bool internet, bool online) =>
                new ProductInfo { IsRegistered = true, IsPending = pending, IsSupposedToHaveInternetConnection = internet, IsOnline = online };
            CollatedSiteProductInfo Site(params ProductInfo[] products) => new CollatedSiteProductInfo { Products = products.ToList() };

            Assert.Equal(ProductStatus.Not_Registered, Site(new ProductInfo()).ProductStatus);
            Assert.Equal(ProductStatus.Pending_Installation, Site(Product(false, true, true), Product(true, true, true)).ProductStatus);
            Assert.Equal(ProductStatus.Off_Communications, Site(Product(false, false, true)).ProductStatus);
            Assert.Equal(ProductStatus.Offline, Site(Product(false, true, true), Product(false, true, false)).ProductStatus);
            Assert.Equal(ProductStatus.Online, Site(Product(false, true, true), Product(false, false, true)).ProductStatus);
        }
    }
}
