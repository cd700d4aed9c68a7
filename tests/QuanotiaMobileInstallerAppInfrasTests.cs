/*
 * These tests exercise the installer's BLE and telemetry layers. BleService talks to the adapter's
 * devices directly, and ResilientBleService wraps it with telemetry, a BleContext and a permission
 * check. BandReaderService and the HTTP timing handler sit on top of these layers. Helpers build
 * inverters with chosen advertisement records and GATT characteristics, and Resilient also returns
 * the adapter and context so that tests can move devices out of range or record a latest
 * connection. Tracked events and errors are read back from the static Analytics and Crashes
 * collections and are found by event name or exception instance. The other test classes reuse
 * Inverter, Resilient, ScanForInverters and Telemetry.
 */
using System.Buffers.Binary;
using System.Net;
using System.Text;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging.Abstractions;
using Plugin.BLE.Abstractions;
using Plugin.BLE.StandIn;
using Polly;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Mobile.Installer.App.Infrastructure;
using Quanotia.Mobile.Installer.App.Contracts;
using Quanotia.Mobile.Installer.App.Infrastructure.Api;
using Quanotia.Mobile.Installer.App.Infrastructure.Ble;
using Quanotia.Mobile.Installer.App.Infrastructure.Persistence;
using Quanotia.Mobile.Installer.Contracts.Ble;
using NodaTime;
using Xunit;
using Config = Quanotia.Contracts.Bluetooth.BleCatalogue.ConfigurationService;

namespace Quanotia.Tests
{
    // Part 004: the installer app's BLE, telemetry and HTTP infrastructure, over the Plugin.BLE and
    // App Center stand-ins.
    public class QuanotiaMobileInstallerAppInfrasTests
    {
        /// <summary>
        /// Builds a telemetry logger whose internal logging goes nowhere. The enrichers add their
        /// properties to tracked events and exceptions, as SessionEnricher shows.
        /// </summary>
        internal static AppCenterTelemetryLogger Telemetry(params ITelemetryEnricher[] enrichers) =>
            new AppCenterTelemetryLogger(new AppCenterWrapper(), NullLogger<AppCenterTelemetryLogger>.Instance, enrichers);

        // A Ross1 inverter: advertises the Ross1 service (128-bit) and the smart-inverter id (16-bit).
        internal static StandInDevice Inverter(string name, string serial)
        {
            // The 128-bit record holds the Ross1 service Guid's "N" hex text converted to bytes,
            // so the advertised bytes follow the Guid's textual order.
            var device = new StandInDevice(Guid.NewGuid(), name);
            device.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.UuidsComplete128Bit,
                Convert.FromHexString(Config.RossOneServiceId.ToString("N"))));
            device.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.UuidsComplete16Bit, new byte[] { 0xF3, 0xC9 }));
            // Only SerialNumber and WorkMode exist at first. Tests add further characteristics to
            // this service when they need them.
            var service = device.AddService(Config.Id);
            service.Add(new StandInCharacteristic(Config.SerialNumber, Encoding.UTF8.GetBytes(serial)));
            service.Add(new StandInCharacteristic(Config.WorkMode));
            return device;
        }

        /// <summary>
        /// Scans with the configuration service id and the smart-inverter advert id, then connects
        /// the single match. Single fails unless exactly one device matches.
        /// </summary>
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

            // Not-found errors name what was missing: a read on an absent service carries the
            // device id, and a write to an absent characteristic carries the characteristic id.
            var noService = await Assert.ThrowsAsync<BleServiceNotFoundException>(() => ble.ReadAsync(Config.EmsInverterServiceId, Config.SerialNumber));
            Assert.Equal(inverter.Id, noService.DeviceId);
            var noCharacteristic = await Assert.ThrowsAsync<BleCharacteristicNotFoundException>(() => ble.WriteAsync(Config.Id, Config.BandList, new byte[1]));
            Assert.Equal(Config.BandList, noCharacteristic.CharacteristicId);

            // Turning off CanRead and CanWrite on an existing characteristic produces read and
            // write failures rather than not-found errors.
            workMode.CanRead = false;
            workMode.CanWrite = false;
            await Assert.ThrowsAsync<BleReadFailureException>(() => ble.ReadAsync(Config.Id, Config.WorkMode));
            await Assert.ThrowsAsync<BleWriteFailureException>(() => ble.WriteAsync(Config.Id, Config.WorkMode, new byte[1]));
        }

        /// <summary>
        /// Completes at once, so the resilient service's permission check does not hold up these
        /// tests.
        /// </summary>
        private class PermissionGranted : IBlePermissionService
        {
            public Task CheckAndRequestPermission() => Task.CompletedTask;
        }

        /// <summary>
        /// Advertises only the 16-bit record and adds no GATT service.
        /// </summary>
        private static StandInDevice EmsInverter(string name)
        {
            var device = new StandInDevice(Guid.NewGuid(), name);
            device.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.UuidsComplete16Bit, new byte[] { 0xF3, 0xC9 }));
            return device;
        }

        internal static (ResilientBleService Ble, StandInAdapter Adapter, BleContext Context) Resilient(params StandInDevice[] devices)
        {
            var adapter = new StandInAdapter();
            foreach (var device in devices)
            {
                adapter.Devices.Add(device);
            }

            var context = new BleContext();
            return (new ResilientBleService(new BleService(adapter), Telemetry(), context, new PermissionGranted()), adapter, context);
        }

        internal static Task<IReadOnlyCollection<BleDeviceDto>> ScanForInverters(IBleService ble)
            => ble.Scan(CancellationToken.None, Config.Id, Config.SmartInverterAdvertServiceId);

        [Fact]
        public async Task ScanFindsInvertersMarksRoss1AndEmsAndMergesConnectedOnes()
        {
            var ross1 = Inverter("RB0001", "SN-1");
            var ems = EmsInverter("EMS-42");
            var unnamed = EmsInverter(string.Empty);
            var speaker = new StandInDevice(Guid.NewGuid(), "Speaker");
            // The speaker advertises a different 16-bit id and is left out of the results, which
            // is why only three devices are found.
            speaker.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.UuidsComplete16Bit, new byte[] { 0x11, 0x0B }));
            var (ble, _, _) = Resilient(ross1, ems, unnamed, speaker);

            // After Ross1 is connected it stops advertising. The second scan still returns it with
            // IsConnected set, merged in from the connected devices.
            await ble.Connect((await ScanForInverters(ble)).Single(x => x.Id == ross1.Id));
            ross1.Advertising = false;
            var found = (await ScanForInverters(ble)).ToDictionary(x => x.Id);

            Assert.Equal(3, found.Count);
            Assert.Equal((true, true, false), (found[ross1.Id].IsConnected, found[ross1.Id].IsRoss1Device, found[ross1.Id].IsEmsInverter));
            Assert.Equal((false, false, true), (found[ems.Id].IsConnected, found[ems.Id].IsRoss1Device, found[ems.Id].IsEmsInverter));
            // An empty advertised name comes back as null, yet the device is still marked as an
            // EMS inverter.
            Assert.Null(found[unnamed.Id].Name);
            Assert.True(found[unnamed.Id].IsEmsInverter);
        }

        [Fact]
        public async Task ConnectsNegotiatesMtuChangesTargetAndDisconnects()
        {
            var first = Inverter("RB0001", "SN-1");
            var second = Inverter("RB0002", "SN-2");
            // MaxMtu caps the negotiation: a request for 247 yields 185.
            first.MaxMtu = 185;
            var (ble, _, _) = Resilient(first, second);
            var found = (await ScanForInverters(ble)).ToDictionary(x => x.Name);

            await ble.Connect(found["RB0001"]);
            Assert.True(ble.HasActiveDeviceConnection);
            Assert.Equal(185, await ble.RequestMtu(247));

            // Switching the target to another scanned device succeeds, and there is no active
            // connection to the new target yet. A device id that was never scanned returns false.
            Assert.True(ble.ChangeTargetDevice(found["RB0002"]));
            Assert.Equal(found["RB0002"], ble.CurrentTargetDevice);
            Assert.False(ble.HasActiveDeviceConnection);
            Assert.False(ble.ChangeTargetDevice(new BleDeviceDto(Guid.NewGuid(), "RB9999", -70)));

            // Disconnecting the former device leaves the current target alone, while disconnecting
            // the target itself clears it to null.
            await ble.Disconnect(first.Id);
            Assert.Equal(DeviceState.Disconnected, first.State);
            Assert.Equal(found["RB0002"], ble.CurrentTargetDevice);
            await ble.Disconnect(second.Id);
            Assert.Null(ble.CurrentTargetDevice);
        }

        [Fact]
        public async Task ReconnectsAfterALostLinkAndBySerialNumberAndFailsOnceTheInverterIsGone()
        {
            var inverter = Inverter("RB-reconnect", "SN-7");
            var (ble, adapter, context) = Resilient(inverter);
            var dto = (await ScanForInverters(ble)).Single();
            await ble.Connect(dto);

            // Dropping and then restoring range breaks the link. The next read reconnects and
            // succeeds, leaving the device Connected.
            inverter.InRange = false;
            inverter.InRange = true;
            Assert.Equal("SN-7", Encoding.UTF8.GetString(await ble.ReadAsync(Config.Id, Config.SerialNumber)));
            Assert.Equal(DeviceState.Connected, inverter.State);

            inverter.InRange = false;
            await adapter.StartScanningForDevicesAsync(new[] { Config.SmartInverterAdvertServiceId });
            inverter.InRange = true;
            // Records a latest connection carrying this device's id and serial, after which
            // Connect succeeds again. The BleReconnectWithName event for this device name reports
            // the outcome as Successful.
            context.SetLatestConnection(new FreshBleConnectionNotification(new Version(1, 0), inverter.Id.ToString(), "SN-7", "RB", NodaTime.Instant.FromUnixTimeSeconds(0), "010203", false));
            await ble.Connect(dto);
            Assert.True(ble.HasActiveDeviceConnection);
            var reconnect = Analytics.TrackedEvents.Last(x => x.Name == "BleReconnectWithName" && x.Properties["DeviceName"] == "RB-reconnect");
            Assert.Equal(nameof(OutcomeType.Successful), reconnect.Properties["ReconnectOutcome"]);

            // Once the inverter stays out of range, Connect throws
            // BluetoothConnectionFailedException. It carries the requested DTO and includes a
            // BleConnectFailureException among its inner exceptions.
            inverter.InRange = false;
            var failed = await Assert.ThrowsAsync<BluetoothConnectionFailedException>(() => ble.Connect(dto));
            Assert.Equal(dto, failed.Device);
            Assert.Contains(failed.InnerExceptions, x => x is BleConnectFailureException);
        }

        [Fact]
        public async Task ResilientReadTriesFourTimesThenReportsTheConnectionLost()
        {
            var inverter = Inverter("RB0001", "SN-1");
            var (ble, _, _) = Resilient(inverter);
            // Before any Connect, a read fails with NoActiveBleConnectionException.
            await Assert.ThrowsAsync<NoActiveBleConnectionException>(() => ble.ReadAsync(Config.Id, Config.WorkMode));
            await ble.Connect((await ScanForInverters(ble)).Single());
            inverter.Services[Config.Id].Characteristics[Config.WorkMode].CanRead = false;

            // With reading disabled, the resilient read makes four attempts, each adding a
            // distinct BleReadFailureException. It then throws BluetoothConnectionLostException,
            // whose message names the device.
            var lost = await Assert.ThrowsAsync<BluetoothConnectionLostException>(() => ble.ReadAsync(Config.Id, Config.WorkMode));
            Assert.Equal(4, lost.InnerExceptions.OfType<BleReadFailureException>().Distinct().Count());
            Assert.Contains("RB0001", lost.Message);
        }

        [Fact]
        public async Task BandReaderReadsAChunkedBandAndItsTimestampedFrame()
        {
            var inverter = Inverter("RB0001", "SN-1");
            // The 220-byte band is all zero except its last two bytes, which set
            // FrequencyL1Snapshot to 50.
            var bandBytes = new byte[220];
            bandBytes[218] = 0x13;
            bandBytes[219] = 0x88;
            var timestamp = Instant.FromUtc(2026, 1, 2, 3, 4, 5);
            // The frame is an 8-byte little-endian Unix-millisecond timestamp followed by the band
            // bytes. The reader splits it back into TimestampUtc and Data.
            var frameBytes = new byte[8 + bandBytes.Length];
            BinaryPrimitives.WriteInt64LittleEndian(frameBytes, timestamp.ToUnixTimeMilliseconds());
            bandBytes.CopyTo(frameBytes, 8);
            var service = inverter.Services[Config.Id];
            // BandList is a comma-separated UTF-8 list of band names, and the two stream
            // characteristics serve bytes by band name.
            service.Add(new StandInCharacteristic(Config.BandList, Encoding.UTF8.GetBytes("BandSGMeterData,BandSGInverterData")));
            service.Add(new BandStreamCharacteristic(Config.BandProvider, new Dictionary<string, byte[]> { ["BandSGMeterData"] = bandBytes }));
            service.Add(new BandStreamCharacteristic(Config.FrameProvider, new Dictionary<string, byte[]> { ["BandSGMeterData"] = frameBytes }));
            var (ble, _, _) = Resilient(inverter);
            await ble.Connect((await ScanForInverters(ble)).Single());
            var reader = new BandReaderService(ble);

            Assert.Equal(new[] { "BandSGMeterData", "BandSGInverterData" }, await reader.GetAvailableBands());
            var band = await reader.GetBand<BandSGMeterData>();
            Assert.Equal(bandBytes, band.GetRawData());
            Assert.Equal(50m, band.FrequencyL1Snapshot.Value);
            var frame = await reader.GetFrame<BandSGMeterData>();
            Assert.Equal(timestamp, frame.TimestampUtc);
            Assert.Equal(50m, frame.Data.FrequencyL1Snapshot.Value);
            // BandSGInverterData appears in the list but neither provider has bytes for it, so
            // GetBand returns null.
            Assert.Null(await reader.GetBand<BandSGInverterData>());
        }

        private class SessionEnricher : ITelemetryEnricher
        {
            public void Enrich(IDictionary<string, object> properties) => properties["Session"] = "s-1";
        }

        [Fact]
        public void TelemetryTracksTasksWithDurationAndExceptionsWithLongValuesAsAttachments()
        {
            var telemetry = Telemetry(new SessionEnricher());
            // DefaultProperties go on each tracked item, but a property passed with the same key
            // wins, so Mtu is recorded as the string "185".
            telemetry.DefaultProperties["Mtu"] = 158;

            telemetry.TrackTask("Infras_TrackTask", TimeSpan.FromMilliseconds(1500), ("Mtu", 185));
            var task = Analytics.TrackedEvents.Single(x => x.Name == "Infras_TrackTask").Properties;
            Assert.Equal("185", task["Mtu"]);
            Assert.Equal("s-1", task["Session"]);
            // TrackTask adds Type "Task" and a DurationBucket, and 1500 ms falls in "<3sec".
            Assert.Equal("Task", task["Type"]);
            Assert.Equal("<3sec", task["DurationBucket"]);

            var error = new InvalidOperationException("boom");
            var dump = new string('x', 250);
            // The 250-character Dump value leaves the properties and becomes an attachment named
            // Dump holding its UTF-8 bytes, while Target stays a property.
            telemetry.TrackException(error, ("Target", "BandList"), ("Dump", dump));
            var tracked = Crashes.TrackedErrors.Single(x => x.Exception == error);
            Assert.Equal(new[] { "Mtu", "Session", "Target" }, tracked.Properties.Keys.OrderBy(x => x));
            var attachment = Assert.Single(tracked.Attachments);
            Assert.Equal("Dump", attachment.FileName);
            Assert.Equal(dump, Encoding.UTF8.GetString(attachment.Data));
        }

        // A property without a value, such as the device id when no device is targeted, does not
        // stop the event or the exception from being tracked.
        [Fact]
        public void TelemetryTracksPropertiesWithoutAValue()
        {
            var telemetry = Telemetry();
            var error = new InvalidOperationException("no device");

            // A null value is kept as a null property rather than dropped.
            telemetry.TrackEvent("Infras_NoValue", ("DeviceId", null));
            telemetry.TrackException(error, ("DeviceId", null));

            Assert.Null(Analytics.TrackedEvents.Single(x => x.Name == "Infras_NoValue").Properties["DeviceId"]);
            Assert.Contains(Crashes.TrackedErrors, x => x.Exception == error);
        }

        /// <summary>
        /// Each bucket's upper bound is exclusive: 19 ms gives "&lt;20ms" but 20 ms gives
        /// "&lt;50ms", and 21,600,000 ms, exactly six hours, gives "&gt;=6hours".
        /// </summary>
        [Theory]
        [InlineData(19, "<20ms")]
        [InlineData(20, "<50ms")]
        [InlineData(21_600_000, ">=6hours")]
        public void DurationBucketsHaveExclusiveUpperBounds(int milliseconds, string bucket)
            => Assert.Equal(bucket, TelemetryUtilities.BucketTimespan(TimeSpan.FromMilliseconds(milliseconds)));

        /// <summary>
        /// Keeps the last request it received, throws for paths ending in "down", and answers 202
        /// Accepted otherwise.
        /// </summary>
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
            // The timing handler sits between the HttpClient and the server, so each request is
            // tracked as an event named by its method and path.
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
            // Success, the status code name, the request's Request-Id header and SubType "Http"
            // are all recorded as strings.
            Assert.Equal(("True", "Accepted", "r-1", "Http"), (sent["Success"], sent["StatusCode"], sent["Request-Id"], sent["SubType"]));

            // A request sent without a Request-Id header still gets an entry in the exception's
            // Data, set to an empty string. The event records Success as "False" together with the
            // exception type name.
            var failure = await Assert.ThrowsAsync<HttpRequestException>(() => client.GetAsync("api/infras-down"));
            Assert.Equal(string.Empty, failure.Data["Request-Id"]);
            var failed = Analytics.TrackedEvents.Single(x => x.Name == "GET /api/infras-down").Properties;
            Assert.Equal(("False", nameof(HttpRequestException)), (failed["Success"], failed["ExceptionType"]));
        }
    }
}
