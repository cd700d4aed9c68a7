/*
 * Declares an asynchronous read chosen by an ArbitraryReadTargetEnum value and an asynchronous
 * write addressed by service and characteristic GUIDs with a byte payload; both accept optional
 * cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Contracts.Bluetooth;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    public interface IArbitraryReaderService
    {
        Task<byte[]> ReliableReadAsync(ArbitraryReadTargetEnum targetEnum,
            CancellationToken cancellationToken = default);

        Task ReliableWriteAsync(Guid serviceId, Guid characteristicId, byte[] payload,
            CancellationToken cancellationToken = default);
    }
}
