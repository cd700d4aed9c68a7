/*
 * Reads band data from a connected watch over BLE. GetAvailableBands reads one value from the band
 * list characteristic and splits it on commas as UTF-8. GetFrame and GetBand share a request
 * pattern. Each writes a payload to a provider characteristic: a 2-byte little-endian MTU followed
 * by the UTF-8 band class name. Each then reads that same characteristic repeatedly, appending
 * chunks until a read is empty, a read is shorter than the MTU, or cancellation is requested.
 * GetFrame treats the first 8 bytes as a Unix millisecond timestamp and the rest as band data.
 */
namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    using System;
    using System.Buffers.Binary;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Quanotia.Mobile.Installer.Contracts.Ble;
    using NodaTime;
    using Quanotia.Bands;
    using Quanotia.Contracts.Bluetooth;

    /// <summary>
    ///     <inheritdoc cref="IBandReaderService" />
    /// </summary>
    public class BandReaderService : IBandReaderService
    {
        private readonly IBleService bleService;

        /// <summary>
        ///     Creates a new instance of the <see cref="BandReaderService" /> class.
        /// </summary>
        public BandReaderService(IBleService bleService)
        {
            this.bleService = bleService;
        }

        /// <inheritdoc cref="IBandReaderService.GetAvailableBands" />
        public async Task<IEnumerable<string>> GetAvailableBands(
            CancellationToken cancellationToken = default)
        {
            var bytes = await this.bleService.ReadAsync(
                    BleCatalogue.ConfigurationService.Id,
                    BleCatalogue.ConfigurationService.BandList,
                    cancellationToken)
                .ConfigureAwait(false);

            var bands = Encoding.UTF8.GetString(bytes);
            // An empty value yields a single empty entry, and two adjacent commas yield an empty
            // name between them.
            return bands.Split(',');
        }

        /// <inheritdoc cref="IBandReaderService.GetFrame{T}" />
        public async Task<IDataFrame<T>?> GetFrame<T>(CancellationToken cancellationToken = default)
            where T : DataBackedBand, new()
        {
            var metadata = BandForge.GetMetadataFor<T>();
            var bandName = Encoding.UTF8.GetBytes(metadata.BandClass.Name);

            // For a 5-byte class name the payload is 7 bytes: bytes 0 and 1 hold the MTU and bytes
            // 2 to 6 hold the name.
            var payload = new byte[2 + bandName.Length];
            var bandMtu = this.bleService.GetMaxTransmissionUnit();
            BinaryPrimitives.WriteUInt16LittleEndian(payload.AsSpan(), bandMtu);
            bandName.CopyTo(payload.AsSpan().Slice(2));
            await this.bleService.WriteAsync(
                    BleCatalogue.ConfigurationService.Id,
                    BleCatalogue.ConfigurationService.FrameProvider,
                    payload,
                    cancellationToken)
                .ConfigureAwait(false);

            var data = new List<byte>();
            // Cancellation only stops the loop and does not throw here, so a partial buffer can
            // still be parsed below.
            while (!cancellationToken.IsCancellationRequested)
            {
                var bytes = await this.bleService.ReadAsync(
                        BleCatalogue.ConfigurationService.Id,
                        BleCatalogue.ConfigurationService.FrameProvider,
                        cancellationToken)
                    .ConfigureAwait(false);

                if (bytes.Length == 0) break;

                data.AddRange(bytes);

                // A chunk that fills the whole MTU means more may follow. With an MTU of 180,
                // reads of 180, 180 and 40 give 400 bytes and stop. If the total is an exact
                // multiple of the MTU, the loop waits for a final empty read.
                if (bytes.Length < bandMtu) break;
            }

            if (data.Count == 0)
            {
                return null;
            }

            var frameArray = data.ToArray();
            // Data of 8 bytes or fewer leaves nothing after the timestamp, and the check below
            // then returns null.
            var bandArray = frameArray.Skip(8).ToArray();

            if (bandArray.Length == 0)
            {
                return null;
            }

            var band = DataBackedBand.CreateBand<T>(bandArray);

            // This is safe because at least 9 bytes are known to exist at this point.
            var epochMilliseconds = BinaryPrimitives.ReadInt64LittleEndian(frameArray.AsSpan());
            var timestamp = Instant.FromUnixTimeMilliseconds(epochMilliseconds);
            var frame = new Frame<T>(timestamp, band, Duration.Zero);

            return frame;
        }

        /// <inheritdoc cref="IBandReaderService.GetBand{T}" />
        public async Task<T?> GetBand<T>(CancellationToken cancellationToken = default) where T : DataBackedBand, new()
        {
            var metadata = BandForge.GetMetadataFor<T>();
            var bandName = Encoding.UTF8.GetBytes(metadata.BandClass.Name);

            // Same request layout as GetFrame, but the payload is written to the band provider
            // characteristic instead.
            var payload = new byte[2 + bandName.Length];
            var bandMtu = this.bleService.GetMaxTransmissionUnit();
            BinaryPrimitives.WriteUInt16LittleEndian(payload.AsSpan(), bandMtu);
            bandName.CopyTo(payload.AsSpan().Slice(2));
            await this.bleService.WriteAsync(
                    BleCatalogue.ConfigurationService.Id,
                    BleCatalogue.ConfigurationService.BandProvider,
                    payload,
                    cancellationToken)
                .ConfigureAwait(false);

            var bandData = new List<byte>();
            while (!cancellationToken.IsCancellationRequested)
            {
                var bytes = await this.bleService.ReadAsync(
                        BleCatalogue.ConfigurationService.Id,
                        BleCatalogue.ConfigurationService.BandProvider,
                        cancellationToken)
                    .ConfigureAwait(false);

                if (bytes.Length == 0) break;

                bandData.AddRange(bytes);

                // If we ask for only 100 bytes out of a watch, we don't want to exhaust the entire byte buffer
                // in an attempt to find more bytes.
                if (bytes.Length < bandMtu) break;
            }

            var bandArray = bandData.ToArray();

            if (bandArray.Length == 0)
            {
                // For this reference-type T, default is null, matching GetFrame's empty result.
                return default;
            }

            var band = DataBackedBand.CreateBand<T>(bandArray);
            return band;
        }
    }
}
