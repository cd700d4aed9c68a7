namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    using System.Diagnostics;
    using System.Threading;
    using System.Threading.Tasks;
    using Quanotia.Mobile.Installer.Contracts.Ble;
    using Quanotia.Contracts.Bluetooth;

    /// <summary>
    ///     <see cref="IArbitraryReaderService"/>
    /// </summary>
    public class ArbitraryReaderService : IArbitraryReaderService
    {
        private const int MaxReadAttempts = 2;
        private readonly IBleService bleService;
        private readonly IAppCenterTelemetryLogger appCenterTelemetryLogger;
        /// <summary>
        /// The attempt count lives on the instance and is reset for each read. Two reads running at
        /// once on the same instance would share this counter.
        /// </summary>
        private int readAttempts;

        /// <summary>
        ///     Creates a new instance of the <see cref="ArbitraryReaderService"/> class.
        /// </summary>
        public ArbitraryReaderService(IBleService bleService, IAppCenterTelemetryLogger appCenterTelemetryLogger)
        {
            this.bleService = bleService;
            this.appCenterTelemetryLogger = appCenterTelemetryLogger;
        }

        /// <inheritdoc cref="IArbitraryReaderService.ReliableReadAsync"/>
        public async Task<byte[]> ReliableReadAsync(
            ArbitraryReadTargetEnum targetEnum,
            CancellationToken cancellationToken = default)
        {
            var sw = Stopwatch.StartNew();
            // The read begins at chunk index 0. The MTU is narrowed to short, so the value must
            // fit in 16 signed bits.
            var request = new ArbitraryReadRequest(targetEnum, (short)bleService.GetMaxTransmissionUnit(), 0);

            try
            {
                var collector = new ChunkedBleWriteCollector();
                this.readAttempts = 0;
                var buffer = await this.ReliableCollect(request, collector, cancellationToken).ConfigureAwait(false);

                // The collector may return partial data once the loop stops because of
                // cancellation. This throw keeps such data from being reported or returned as a
                // success.
                cancellationToken.ThrowIfCancellationRequested();

                this.appCenterTelemetryLogger.TrackTask(
                    "ArbitraryReader_ReliableRead",
                    sw.Elapsed,
                    ("Target", request.Target.ToString()),
                    ("Length", buffer.Length),
                    ("Mtu", bleService.GetMaxTransmissionUnit()),
                    ("Successful", true));

                return buffer;
            }
            catch (System.Exception e)
            {
                // Failures are timed and tracked, and then rethrown unchanged so callers still see
                // the original exception.
                this.appCenterTelemetryLogger.TrackTask(
                    "ArbitraryReader_ReliableRead",
                    sw.Elapsed,
                    ("Target", request.Target.ToString()),
                    ("Message", e.Message),
                    ("Mtu", bleService.GetMaxTransmissionUnit()),
                    ("Successful", false));
                throw;
            }
        }

        /// <inheritdoc cref="IArbitraryReaderService.ReliableWriteAsync"/>
        public async Task ReliableWriteAsync(
            System.Guid serviceId,
            System.Guid characteristicId,
            byte[] payload,
            CancellationToken cancellationToken = default)
        {
            if (payload == null)
            {
                throw new System.ArgumentNullException(nameof(payload));
            }

            var sw = Stopwatch.StartNew();

            try
            {
                // The payload is split into chunks sized to the MTU and written one after another,
                // with no read-back. An empty payload writes whatever the sequence yields for zero
                // bytes.
                var sequence = ChunkedBleWriteCollector.GetChunkSequence(
                    payload,
                    (short)bleService.GetMaxTransmissionUnit());

                foreach (var chunk in sequence)
                {
                    await bleService.WriteAsync(
                        serviceId,
                        characteristicId,
                        chunk.Packet,
                        cancellationToken).ConfigureAwait(false);
                }

                this.appCenterTelemetryLogger.TrackTask(
                    "ArbitraryReader_ReliableWrite",
                    sw.Elapsed,
                    ("Target", characteristicId),
                    ("Mtu", bleService.GetMaxTransmissionUnit()),
                    ("Length", payload.Length),
                    ("Successful", true));
            }
            catch (System.Exception e)
            {
                this.appCenterTelemetryLogger.TrackTask(
                    "ArbitraryReader_ReliableWrite",
                    sw.Elapsed,
                    ("Target", characteristicId),
                    ("Length", payload.Length),
                    ("Mtu", bleService.GetMaxTransmissionUnit()),
                    ("Message", e.Message),
                    ("Successful", false));
                throw;
            }
        }

        /// <summary>
        /// Prepares the watch for our query by writing to the arbitrary read request characteristic.
        /// The watch will know what data we want to collect and prepares it for the transmission time.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public async Task PrepareServerAsync(ArbitraryReadRequest request, CancellationToken cancellationToken)
        {
            var payload = request.ToByteArray();
            await this.bleService.WriteAsync(
                    BleCatalogue.ConfigurationService.Id,
                    BleCatalogue.ConfigurationService.ArbitraryRead,
                    payload,
                    cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Attempts to read from the arbitrary read characteristic and will restart reading if missing data is detected.
        /// We reset the state on the first write to the Configuration service but we have this loop here to ensure that data integrity is maintained.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="collector">The collector.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="FailedReliableReadException">If reading could not be restarted within the allowed number of attempts.</exception>
        public async Task<byte[]> ReliableCollect(
            ArbitraryReadRequest request,
            ChunkedBleWriteCollector collector,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // The watch must receive the request before the first read, or the characteristic has
            // nothing to deliver for this target.
            await this.PrepareServerAsync(request, cancellationToken).ConfigureAwait(false);
            while (!cancellationToken.IsCancellationRequested)
            {
                var byteChunk = await this.bleService.ReadAsync(
                        BleCatalogue.ConfigurationService.Id,
                        BleCatalogue.ConfigurationService.ArbitraryRead,
                        cancellationToken)
                    .ConfigureAwait(false);

                // An empty or null read means the watch has no more data. The collector then
                // decides whether what it holds is complete.
                if (byteChunk == null || byteChunk.Length == 0) break;

                var chunk = ByteChunk.FromByteArray(byteChunk);

                var result = collector.Accept(chunk);
                if (result is OutOfOrderByteChunk invalidByteChunk)
                {
                    // With MaxReadAttempts = 2, the third gap in a read throws, so at most two
                    // restarts are tried.
                    if (++this.readAttempts > MaxReadAttempts)
                        throw new FailedReliableReadException($"Failed restarting reliable read after {this.readAttempts} attempts");

                    // We missed a piece of data so we ask the watch to restart its reading process from the point we missed with a new request
                    var newRequest = new ArbitraryReadRequest(request.Target, request.Mtu, invalidByteChunk.ExpectedIndex);
                    await this.PrepareServerAsync(newRequest, cancellationToken).ConfigureAwait(false);
                }
                else if (result is FinalByteChunk)
                {
                    return collector.GetResultOrThrow();
                }
            }

            // This is reached on cancellation or an empty read. GetResultOrThrow decides whether
            // the collected data is usable.
            return collector.GetResultOrThrow();
        }
    }
}
