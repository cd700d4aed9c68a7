// Stands in for a BLE inverter as Plugin.BLE shows it: its id, name, advertisement records and
// services are set from outside; it keeps its link only while in range.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace Plugin.BLE.StandIn
{
    public class StandInDevice : IDevice
    {
        private bool inRange = true;

        public StandInDevice(Guid id, string name, int rssi = -60)
        {
            Id = id;
            Name = name;
            Rssi = rssi;
        }

        public Guid Id { get; }

        public string Name { get; }

        public int Rssi { get; }

        public DeviceState State { get; internal set; }

        /// <summary>
        /// 16-bit service ids are two bytes, most significant first; 128-bit ids are the sixteen
        /// bytes of the id as it is written (an 18-byte record carries two more in front).
        /// </summary>
        public List<AdvertisementRecord> AdvertisementRecords { get; } = new List<AdvertisementRecord>();

        IReadOnlyList<AdvertisementRecord> IDevice.AdvertisementRecords => AdvertisementRecords;

        /// <summary>
        /// A connected device may stop advertising.
        /// </summary>
        public bool Advertising { get; set; } = true;

        /// <summary>
        /// Going out of range drops the link.
        /// </summary>
        public bool InRange
        {
            get => inRange;
            set
            {
                inRange = value;
                if (!value)
                {
                    State = DeviceState.Disconnected;
                }
            }
        }

        public int MaxMtu { get; set; } = 517;

        public IDictionary<Guid, StandInService> Services { get; } = new Dictionary<Guid, StandInService>();

        internal IEnumerable<Guid> AdvertisedServiceIds =>
            AdvertisementRecords.SelectMany(x => x.Type == AdvertisementRecordType.UuidsComplete16Bit
                ? Enumerable.Range(0, x.Data.Length / 2).Select(i =>
                    Guid.Parse($"0000{x.Data[2 * i]:X2}{x.Data[2 * i + 1]:X2}-0000-1000-8000-00805F9B34FB"))
                : new[] { new Guid(x.Data.AsSpan(x.Data.Length - 16), true) });

        public StandInService AddService(Guid id)
        {
            var service = new StandInService(this);
            Services[id] = service;
            return service;
        }

        public Task<int> RequestMtuAsync(int requestValue)
        {
            if (State != DeviceState.Connected)
            {
                throw new InvalidOperationException($"Device {Name} disconnected while requesting MTU.");
            }

            return Task.FromResult(Math.Min(requestValue, MaxMtu));
        }

        /// <summary>
        /// Services are only discovered over a live link.
        /// </summary>
        public Task<IService> GetServiceAsync(Guid id, CancellationToken cancellationToken = default)
        {
            return Task.FromResult<IService>(
                State == DeviceState.Connected && Services.TryGetValue(id, out var service) ? service : null);
        }
    }
}
