using Quanotia.Contracts.Telemetry;
using Quanotia.Units;

namespace Quanotia.Bands.Inverter;

/// <summary>
/// Represent EMS and inverter connection status
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
public class BandSGEMSStatus : DataBackedBand
{
    /// <summary>
    /// Default constructor of the SGEMSStatus band
    /// </summary>
    public BandSGEMSStatus()
        : base(BandForge.GetMetadataFor<BandSGEMSStatus>(),false)
    {
    }

    /// <summary>
    /// Constructor of the SGEMSStatus band using the raw bytes
    /// </summary>
    /// <param name="bytes">Bytes of the band</param>
    public BandSGEMSStatus(byte[] bytes)
        : base(bytes, BandForge.GetMetadataFor<BandSGEMSStatus>())
    {
    }

    /// <summary>
    /// Constructor of the SGEMSStatus band using the raw encoded bytes
    /// </summary>
    /// <param name="encodedBytes">Encoded Bytes of the band</param>
    public BandSGEMSStatus(string encodedBytes)
        : base(encodedBytes, BandForge.GetMetadataFor<BandSGEMSStatus>())
    {
    }

    /// <summary>
    ///   <para>
    /// True when EMS is ready for communications.
    /// </para>
    /// </summary>
    public bool EMSReady => GetBool((int)GetU16(0), 1, 0);

    /// <summary>
    ///   <para>
    /// EMS Kilobytes Rx.
    /// </para>
    /// </summary>
    public uint EMSRxKilobytes => GetU32(0);

    /// <summary>
    ///   <para>
    /// EMS Kilobytes Tx.
    /// </para>
    /// </summary>
    public uint EMSTxKilobytes => GetU32(0);

    /// <summary>
    ///   <para>
    /// True when BLE communication is established with inverter;
    /// </para>
    /// </summary>
    public bool BLEConnectionStatus => GetBool((int)GetU16(0), 1, 0);

    /// <summary>
    ///   <para>
    /// Network time, seconds since 1 Jan 1970;
    /// </para>
    /// </summary>
    public uint NTPTimeLastSync => GetU32(0);

    /// <summary>
    ///   <para>
    /// Connection status of the device.

    /// 0 The device already connected
    /// 1 The device is not connected
    /// 2 Network name is configured and real-time status being obtained
    /// 3 Network name not configured
    /// 4 Net disconnection (no network cable is inserted or no router has been performed)
    /// </para>
    /// </summary>
    public SGConnectionState ConnectionStatus => (SGConnectionState)GetU16(0);

    /// <summary>
    ///   <para>
    /// Connection status of the Ethernet.

    /// UI_ConnectState = 0 The device already connected
    /// 1 The device is not connected
    /// 2 Network name is configured and real-time status being obtained
    /// 3 Network name not configured
    /// 4 Net disconnection (no network cable is inserted or no router has been performed)
    /// </para>
    /// </summary>
    public SGConnectionState LANConnectionStatus => (SGConnectionState)GetU16(0);

    /// <summary>
    ///   <para>
    /// Connection status of the Wireless Network.

    /// UI_ConnectState = 0 The device already connected
    /// 1 The device is not connected
    /// 2 Network name is configured and real-time status being obtained
    /// 3 Network name not configured
    /// 4 Net disconnection (no network cable is inserted or no router has been performed)
    /// </para>
    /// </summary>
    public SGConnectionState WifiConnectionStatus => (SGConnectionState)GetU16(0);

    /// <summary>
    ///   <para>
    /// Current WiFi RSSI
    /// </para>
    /// </summary>
    public decimal WifiRSSI => (decimal)GetS16(0) * .1m;
}
