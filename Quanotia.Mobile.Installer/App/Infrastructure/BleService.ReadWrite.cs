/*
 * Reads and writes one GATT characteristic on ActiveDevice. Both operations first call
 * GetCharacteristic, which looks up the service and then the characteristic, and throws a
 * not-found exception naming the device if either step finds nothing. Each operation then checks
 * the characteristic's read or write capability before using it. Each failure is raised as its own
 * exception type, carrying the device id and name plus the service and characteristic ids.
 */
#nullable enable

using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.Contracts;
using Quanotia.Mobile.Installer.Contracts.Ble;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    public partial class BleService
    {
        /// <summary>
        /// Reads the characteristic once from the active device. A failing read surfaces as the
        /// adapter's own exception.
        /// </summary>
        public async Task<byte[]> ReadAsync(Guid serviceId, Guid characteristicId,
            CancellationToken cancellationToken = default)
        {
            ICharacteristic characteristic =
                await GetCharacteristic(serviceId, characteristicId, cancellationToken).ConfigureAwait(false);
            // Capability is checked first, so a non-readable characteristic fails with the device
            // and ids attached rather than with the adapter's exception.
            if (!characteristic.CanRead)
            {
                throw new BleReadFailureException(ActiveDevice.Id, ActiveDevice.Name, serviceId, characteristicId,
                    $"Characteristic {characteristicId} of {ActiveDevice.Name} cannot be read");
            }

            return await characteristic.ReadAsync(cancellationToken).ConfigureAwait(false);
        }

        public async Task WriteAsync(Guid serviceId, Guid characteristicId, byte[] bytes,
            CancellationToken cancellationToken = default)
        {
            ICharacteristic characteristic =
                await GetCharacteristic(serviceId, characteristicId, cancellationToken).ConfigureAwait(false);
            // The || short-circuits, so no write is sent when CanWrite is false. A write that the
            // adapter reports as false raises the same exception, so callers cannot tell the two
            // cases apart.
            if (!characteristic.CanWrite || !await characteristic.WriteAsync(bytes, cancellationToken).ConfigureAwait(false))
            {
                throw new BleWriteFailureException(ActiveDevice.Id, ActiveDevice.Name, serviceId, characteristicId,
                    $"Failed to write characteristic {characteristicId} of {ActiveDevice.Name}");
            }
        }

        /// <summary>
        /// Looks the characteristic up on the active device, which a prior Connect or
        /// ChangeTargetDevice must have set.
        /// </summary>
        private async Task<ICharacteristic> GetCharacteristic(Guid serviceId, Guid characteristicId,
            CancellationToken cancellationToken)
        {
            IService? service = await ActiveDevice.GetServiceAsync(serviceId, cancellationToken).ConfigureAwait(false);
            if (service == null)
            {
                throw new BleServiceNotFoundException(ActiveDevice.Id, ActiveDevice.Name, serviceId, characteristicId,
                    $"Service {serviceId} not found on {ActiveDevice.Name}");
            }

            // Unlike the service lookup, this call takes no token, so cancellation is not observed
            // during this step.
            ICharacteristic? characteristic = await service.GetCharacteristicAsync(characteristicId).ConfigureAwait(false);
            if (characteristic == null)
            {
                throw new BleCharacteristicNotFoundException(ActiveDevice.Id, ActiveDevice.Name, serviceId,
                    characteristicId, $"Characteristic {characteristicId} not found in service {serviceId} on {ActiveDevice.Name}");
            }

            return characteristic;
        }
    }
}
