// Stands in for Plugin.BLE's CrossBluetoothLE: the phone's Bluetooth LE, whose adapter is the
// stand-in adapter; the host puts the inverters in range on it.
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.StandIn;

namespace Plugin.BLE
{
    public static class CrossBluetoothLE
    {
        public static BluetoothLE Current { get; } = new BluetoothLE();
    }

    public class BluetoothLE
    {
        public IAdapter Adapter { get; } = new StandInAdapter();
    }
}
