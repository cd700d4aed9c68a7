/*
 * One test builds an inverter with the infrastructure tests' helpers and adds work-mode,
 * AC-coupled, arbitrary-read and relay-settings characteristics to it. It then connects a
 * resilient service and checks the typed read extensions and ArbitraryReaderService against that
 * inverter. Stored values are BleByteEncoding output, so the reads must undo the same compression
 * and encodings.
 */
using System.Text;
using Newtonsoft.Json;
using Plugin.BLE.StandIn;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Mobile.Installer.App.Infrastructure.Ble;
using Quanotia.Mobile.Installer.Contracts.Ble;
using Quanotia.Units;
using Xunit;
using Config = Quanotia.Contracts.Bluetooth.BleCatalogue.ConfigurationService;
using Infras = Quanotia.Tests.QuanotiaMobileInstallerAppInfrasTests;

namespace Quanotia.Tests
{
    // Part 005: the installer app's contracts — typed BLE reads and the arbitrary reader extensions —
    // over the inverter stand-in.
    public class QuanotiaMobileTests
    {
        [Fact]
        public async Task ReadsTypedSettingsAndChunkedPayloadsAndWritesChunks()
        {
            var workMode = new WorkModeReadTransferDto(InverterModeValue.ChargeBattery, new Watt(2500), true, default, 0.85m, 0.1m,
                0.05m, 2, new Ampere(50), new Ampere(50), new Ampere(3), new Ampere(0.1m), new Volt(52), new Volt(0.2m), default, default, default, default);
            // The assertion keeps the compressed payload above 2 * 154 bytes, so the relay read
            // and write handle a payload far longer than the settings values.
            var relays = Enumerable.Range(0, 20).ToDictionary(x => $"relay{x}", x => Guid.NewGuid().ToString());
            var relaysPayload = BleByteEncoding.Compress(JsonConvert.SerializeObject(relays), Encoding.UTF8);
            Assert.True(relaysPayload.Length > 2 * 154);

            var inverter = Infras.Inverter("RB0001", "SN-1");
            var service = inverter.Services[Config.Id];
            // Work mode is serialised with RossDesiredSettings' JSON settings and then compressed,
            // and the typed read reverses both steps.
            service.Characteristics[Config.WorkMode].Value =
                BleByteEncoding.Compress(JsonConvert.SerializeObject(workMode, RossDesiredSettings.JsonSerializerSettings), Encoding.UTF8);
            service.Add(new StandInCharacteristic(Config.AcCoupledMode, BleByteEncoding.EncodeAcCoupledRead(new AcCoupledReadTransferDto(true, 42))));
            // Serves payloads keyed by the integer value of the read target enum.
            service.Add(new ArbitraryReadCharacteristic(Config.ArbitraryRead,
                new Dictionary<int, byte[]> { [(int)ArbitraryReadTargetEnum.DesiredRelays] = relaysPayload }));
            var relaySettings = service.Add(new StandInCharacteristic(Config.RelaySettings));
            var (ble, _, _) = Infras.Resilient(inverter);
            await ble.Connect((await Infras.ScanForInverters(ble)).Single());

            var readWorkMode = await ble.ReadWorkMode();
            // Only a subset of the work-mode fields is compared.
            Assert.Equal((workMode.WorkMode, workMode.WorkModePowerW, workMode.Voltage), (readWorkMode.WorkMode, readWorkMode.WorkModePowerW, readWorkMode.Voltage));
            var acCoupled = await ble.ReadAcCoupledModeAsync();
            Assert.Equal((true, 42L), (acCoupled.AcCoupled, acCoupled.DeviceTwinVersion));

            var reader = new ArbitraryReaderService(ble, Infras.Telemetry());
            Assert.Equal(relays, await reader.ReliableReadAsync<Dictionary<string, string>>(ArbitraryReadTargetEnum.DesiredRelays));

            await reader.ReliableWriteAsync(Config.Id, Config.RelaySettings, relaysPayload);
            // Each recorded write is parsed into a ByteChunk, and the collector joins the chunks
            // back into one array that must equal the original payload.
            Assert.Equal(relaysPayload, relaySettings.Writes.Select(ByteChunk.FromByteArray).Collect(new ChunkedBleWriteCollector()));
        }
    }
}
