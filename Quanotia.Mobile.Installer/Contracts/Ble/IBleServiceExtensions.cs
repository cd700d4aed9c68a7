using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Utils;

namespace Quanotia.Mobile.Installer.Contracts.Ble
{
    /// <summary>
    /// Extensions for the IBleService.
    /// </summary>
    /// <remarks>
    /// Although these methods technically write and read from BLE, there needs to be
    /// timing and checksum checks in place to ensure correctness. Hence, we need
    /// to define beyond the rudimentary byte[] messages.
    /// </remarks>
    public static class IBleServiceExtensions
    {
        /// <summary>
        /// Maximum transmission unit size for iOS 10+. Set by the MTU for GATT updates.
        /// </summary>
        private const ushort MaxTransmissionUnitiOS10 = 158;

        /// <summary>
        /// Reads the currently available firmware version code.
        /// </summary>
        /// <param name="ble">BLE service.</param>
        /// <param name="cancellationToken">A cancellation token to use if the asynchonous process should be terminated early.</param>
        public static async Task<string> ReadFirmwareAsync(this IBleService ble, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The firmware characteristic is plain UTF-8 text, not compressed like the JSON reads.
            var bytes = await ble.ReadAsync(BleCatalogue.ConfigurationService.Id, BleCatalogue.ConfigurationService.FirmwareVersion, cancellationToken);

            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Reads the currently configured work mode from the inverter.
        /// </summary>
        /// <param name="ble">Ble.</param>
        /// <param name="cancellationToken">A cancellation token to use if the asynchonous process should be terminated early.</param>
        /// <returns>The WorkMode on the successfull completion of the task.</returns>
        /// <exception cref="BleConnectFailureException">Thrown when attempting to connect to device and failing.</exception>
        public static async Task<WorkModeReadTransferDto> ReadWorkMode(this IBleService ble, CancellationToken cancellationToken = default(CancellationToken))
        {
            var res = await ble.ReadAsync(BleCatalogue.ConfigurationService.Id, BleCatalogue.ConfigurationService.WorkMode, cancellationToken);

            // Work mode is compressed JSON and must be decompressed before parsing.
            var resultStr = BleByteEncoding.Decompress(res, Encoding.UTF8);

            // Uses the device-settings serializer options, so the JSON is read with the same
            // settings the device payloads use.
            var settings = RossDesiredSettings.JsonSerializerSettings;

            return JsonConvert.DeserializeObject<WorkModeReadTransferDto>(resultStr, settings);
        }

        /// <summary>
        /// Reads the currently configured ACCoupledMode from the inverter.
        /// </summary>
        /// <param name="ble">Ble.</param>
        /// <param name="cancellationToken"></param>
        /// <returns>The accoupled mode on the successfull completion of the task.</returns>
        /// <exception cref="BleConnectFailureException">Thrown when attempting to connect to device and failing.</exception>
        public static async Task<AcCoupledReadTransferDto> ReadAcCoupledModeAsync(this IBleService ble, CancellationToken cancellationToken = default(CancellationToken))
        {
            var bytes = await ble.ReadAsync(
                BleCatalogue.ConfigurationService.Id,
                BleCatalogue.ConfigurationService.AcCoupledMode,
                cancellationToken);

            // AC-coupled mode uses its own binary decoding rather than JSON.
            return BleByteEncoding.DecodeAcCoupledRead(bytes);
        }

        /// <summary>
        /// Read battery detection from the inverter.
        /// </summary>
        /// <param name="ble">Ble.</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task<BatteryDetectionResult> ReadBatteryDetection(
            this IBleService ble, CancellationToken cancellationToken)
        {
            // Battery detection is returned in a binary layout decoded by BleByteEncoding.
            var res = await ble.ReadAsync(BleCatalogue.ConfigurationService.Id, BleCatalogue.ConfigurationService.BatteryDetection, cancellationToken).ConfigureAwait(false);

            var result = BleByteEncoding.DecodeBatteryDetectionResult(res);

            return result;
        }

        /// <summary>
        /// Reads the managed settings summary from the inverter
        /// </summary>
        /// <param name="ble">This IBleService instance</param>
        /// <param name="cancellationToken"></param>
        /// <returns>The ManagedSettingsSummaryDto on the successfull completion of the task.</returns>
        public static async Task<ManagedSettingsSummaryDto> ReadManagedSettingsSummary(this IBleService ble, CancellationToken cancellationToken = default(CancellationToken))
        {
            var bytes = await ble.ReadAsync(BleCatalogue.ConfigurationService.Id, BleCatalogue.ConfigurationService.ManagedSettings, cancellationToken);

            // A new encoder per call decodes the managed settings bytes.
            var encoder = new ManagedSettingsSummaryEncoder();

            return encoder.Decode(bytes);
        }

        /// <summary>
        /// Convenience method to return the commonly used Maximum Transmission Unit
        /// length that limited BLE connections to.
        /// </summary>
        /// <param name="ble">BLE service.</param>
        public static ushort GetMaxTransmissionUnit(this IBleService ble)
        {
            // Always returns the fixed 158, whatever the connected device or platform.
            return MaxTransmissionUnitiOS10;
        }
    }
}
