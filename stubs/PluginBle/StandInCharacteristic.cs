// Stands in for a GATT characteristic of a BLE inverter as Plugin.BLE shows it: it holds a value
// that reads return and writes replace, and keeps every value written to it.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;

namespace Plugin.BLE.StandIn
{
    public class StandInCharacteristic : ICharacteristic
    {
        public StandInCharacteristic(Guid id, byte[] value = null)
        {
            Id = id;
            Value = value ?? Array.Empty<byte>();
        }

        internal Guid Id { get; }

        internal StandInService Service { get; set; }

        /// <summary>
        /// ReadAsync and WriteAsync here do not check CanRead or CanWrite, unlike Plugin.BLE, which
        /// throws InvalidOperationException when the characteristic does not support the operation.
        /// </summary>
        public bool CanRead { get; set; } = true;

        public bool CanWrite { get; set; } = true;

        public byte[] Value { get; set; }

        public List<byte[]> Writes { get; } = new List<byte[]>();

        private bool LinkUp => Service?.Device.State == DeviceState.Connected;

        public Task<byte[]> ReadAsync(CancellationToken cancellationToken = default)
        {
            if (!LinkUp)
            {
                throw new CharacteristicReadException($"Device disconnected while reading {Id}");
            }

            return Task.FromResult(Read());
        }

        public Task<bool> WriteAsync(byte[] data, CancellationToken cancellationToken = default)
        {
            if (!LinkUp)
            {
                return Task.FromResult(false);
            }

            Writes.Add(data);
            Write(data);
            return Task.FromResult(true);
        }

        protected virtual byte[] Read() => Value;

        protected virtual void Write(byte[] data) => Value = data;
    }
}
