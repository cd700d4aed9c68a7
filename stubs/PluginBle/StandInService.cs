// Stands in for a GATT service of a BLE inverter as Plugin.BLE shows it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.StandIn
{
    public class StandInService : IService
    {
        internal StandInService(StandInDevice device)
        {
            Device = device;
        }

        internal StandInDevice Device { get; }

        public IDictionary<Guid, StandInCharacteristic> Characteristics { get; } =
            new Dictionary<Guid, StandInCharacteristic>();

        public T Add<T>(T characteristic) where T : StandInCharacteristic
        {
            characteristic.Service = this;
            Characteristics[characteristic.Id] = characteristic;
            return characteristic;
        }

        public Task<ICharacteristic> GetCharacteristicAsync(Guid id)
        {
            return Task.FromResult<ICharacteristic>(Characteristics.TryGetValue(id, out var characteristic) ? characteristic : null);
        }
    }
}
