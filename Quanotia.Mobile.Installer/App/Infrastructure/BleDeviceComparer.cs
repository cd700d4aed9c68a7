/*
 * Treats two BLE devices as the same when their Id values match, so merging adapter lists removes
 * duplicates.
 */
#nullable enable
using System.Collections.Generic;
using Plugin.BLE.Abstractions.Contracts;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    internal class BleDeviceComparer : IEqualityComparer<IDevice>
    {
        public bool Equals(IDevice x, IDevice y) => x.Id == y.Id;

        public int GetHashCode(IDevice obj) => obj.Id.GetHashCode();
    }
}
