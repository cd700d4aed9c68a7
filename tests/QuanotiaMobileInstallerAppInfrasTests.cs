using System.Net;
using System.Text;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging.Abstractions;
using Plugin.BLE.Abstractions;
using Plugin.BLE.StandIn;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Mobile.Installer.App.Infrastructure;
using Quanotia.Mobile.Installer.App.Infrastructure.Api;
using Quanotia.Mobile.Installer.Contracts.Ble;
using Xunit;
using Config = Quanotia.Contracts.Bluetooth.BleCatalogue.ConfigurationService;

namespace Quanotia.Tests
{
    // Part 004: the installer app's BLE, telemetry and HTTP infrastructure, over the Plugin.BLE and
    // App Center stand-ins.
    public class QuanotiaMobileInstallerAppInfrasTests
    {
        private static AppCenterTelemetryLogger Telemetry(params ITelemetryEnricher[] enrichers) =>
            new AppCenterTelemetryLogger(new AppCenterWrapper(), NullLogger<AppCenterTelemetryLogger>.Instance, enrichers);

        // A Ross1 inverter: advertises the Ross1 service (128-bit) and the smart-inverter id (16-bit).
        private static StandInDevice Inverter(string name, string serial)
        {
            var device = new StandInDevice(Guid.NewGuid(), name);
            device.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.UuidsComplete128Bit,
                Convert.FromHexString(Config.RossOneServiceId.ToString("N"))));
            device.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.UuidsComplete16Bit, new byte[] { 0xF3, 0xC9 }));
            var service = device.AddService(Config.Id);
            service.Add(new StandInCharacteristic(Config.SerialNumber, Encoding.UTF8.GetBytes(serial)));
            service.Add(new StandInCharacteristic(Config.WorkMode));
            return device;
        }

        private static async Task<BleService> ConnectedBleService(StandInDevice inverter)
        {
            var adapter = new StandInAdapter();
            adapter.Devices.Add(inverter);
            var ble = new BleService(adapter);
            var found = await ble.Scan(CancellationToken.None, Config.Id, Config.SmartInverterAdvertServiceId);
            await ble.Connect(found.Single(), CancellationToken.None);
            return ble;
        }

        [Fact]
        public async Task BleServiceReadsAndWritesCharacteristicsAndNamesWhatIsMissingOrFails()
        {
            var inverter = Inverter("RB0001", "SN-0001");
            var ble = await ConnectedBleService(inverter);

            Assert.Equal("SN-0001", Encoding.UTF8.GetString(await ble.ReadAsync(Config.Id, Config.SerialNumber)));
            await ble.WriteAsync(Config.Id, Config.WorkMode, new byte[] { 1, 2 });
            var workMode = inverter.Services[Config.Id].Characteristics[Config.WorkMode];
            Assert.Equal(new byte[] { 1, 2 }, workMode.Writes.Single());

            var noService = await Assert.ThrowsAsync<BleServiceNotFoundException>(() => ble.ReadAsync(Config.EmsInverterServiceId, Config.SerialNumber));
            Assert.Equal(inverter.Id, noService.DeviceId);
            var noCharacteristic = await Assert.ThrowsAsync<BleCharacteristicNotFoundException>(() => ble.WriteAsync(Config.Id, Config.BandList, new byte[1]));
            Assert.Equal(Config.BandList, noCharacteristic.CharacteristicId);

            workMode.CanRead = false;
            workMode.CanWrite = false;
            await Assert.ThrowsAsync<BleReadFailureException>(() => ble.ReadAsync(Config.Id, Config.WorkMode));
            await Assert.ThrowsAsync<BleWriteFailureException>(() => ble.WriteAsync(Config.Id, Config.WorkMode, new byte[1]));
        }

        private class SessionEnricher : ITelemetryEnricher
        {
            public void Enrich(IDictionary<string, object> properties) => properties["Session"] = "s-1";
        }

        [Fact]
        public void TelemetryTracksTasksWithDurationAndExceptionsWithLongValuesAsAttachments()
        {
            var telemetry = Telemetry(new SessionEnricher());
            telemetry.DefaultProperties["Mtu"] = 158;

            telemetry.TrackTask("Infras_TrackTask", TimeSpan.FromMilliseconds(1500), ("Mtu", 185));
            var task = Analytics.TrackedEvents.Single(x => x.Name == "Infras_TrackTask").Properties;
            Assert.Equal("185", task["Mtu"]);
            Assert.Equal("s-1", task["Session"]);
            Assert.Equal("Task", task["Type"]);
            Assert.Equal("<3sec", task["DurationBucket"]);

            var error = new InvalidOperationException("boom");
            var dump = new string('x', 250);
            telemetry.TrackException(error, ("Target", "BandList"), ("Dump", dump));
            var tracked = Crashes.TrackedErrors.Single(x => x.Exception == error);
            Assert.Equal(new[] { "Mtu", "Session", "Target" }, tracked.Properties.Keys.OrderBy(x => x));
            var attachment = Assert.Single(tracked.Attachments);
            Assert.Equal("Dump", attachment.FileName);
            Assert.Equal(dump, Encoding.UTF8.GetString(attachment.Data));
        }

        [Theory]
        [InlineData(19, "<20ms")]
        [InlineData(20, "<50ms")]
        [InlineData(999, "<1sec")]
        [InlineData(59_999, "<1min")]
        [InlineData(21_600_000, ">=6hours")]
        public void DurationBucketsHaveExclusiveUpperBounds(int milliseconds, string bucket)
            => Assert.Equal(bucket, TelemetryUtilities.BucketTimespan(TimeSpan.FromMilliseconds(milliseconds)));

        private class ServerFake : HttpMessageHandler
        {
            public HttpRequestMessage Received { get; private set; }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Received = request;
                if (request.RequestUri.AbsolutePath.EndsWith("down"))
                {
                    throw new HttpRequestException("unreachable");
                }

                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Accepted));
            }
        }

        [Fact]
        public async Task HttpRequestsAreTimedAndFailuresCarryTheRequestId()
        {
            var server = new ServerFake();
            var client = new HttpClient(new HttpRequestTimingMiddleware(Telemetry(), NullLogger<HttpRequestTimingMiddleware>.Instance) { InnerHandler = server })
            {
                BaseAddress = new Uri("https://installer.example.test/")
            };
            client.DefaultRequestHeaders.WithOAuthBearerToken("t0k");

            var request = new HttpRequestMessage(HttpMethod.Post, "api/infras-sites");
            request.Headers.Add("Request-Id", "r-1");
            await client.SendAsync(request);
            Assert.Equal("Bearer t0k", server.Received.Headers.Authorization.ToString());
            var sent = Analytics.TrackedEvents.Single(x => x.Name == "POST /api/infras-sites").Properties;
            Assert.Equal(("True", "Accepted", "r-1", "Http"), (sent["Success"], sent["StatusCode"], sent["Request-Id"], sent["SubType"]));

            var failure = await Assert.ThrowsAsync<HttpRequestException>(() => client.GetAsync("api/infras-down"));
            Assert.Equal(string.Empty, failure.Data["Request-Id"]);
            var failed = Analytics.TrackedEvents.Single(x => x.Name == "GET /api/infras-down").Properties;
            Assert.Equal(("False", nameof(HttpRequestException)), (failed["Success"], failed["ExceptionType"]));
        }
    }
}
