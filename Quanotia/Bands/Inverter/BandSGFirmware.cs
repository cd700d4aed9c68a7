namespace Quanotia.Bands.Inverter;

/// <summary>
/// Various firmware update status text displayed when updating the inverter remotely.
/// Parameter values indicate:
/// - Waiting for instructions from server
/// - Inverter [X] new firmware detected
/// - Firmware file downloaded. Starting to send upgrade packet to inverter [X]
/// - Inverter [X] firmware upgrade in progress ([N])%
/// - Inverter [X] restarted, provisioning...
/// - Inverter [X] is provisioning, please wait
/// - Inverter [X] provisioning successful, upgrade finished
/// - Inverter [X] provisioning failed, cannot sync with EMS
/// - Failed with inconsistent software version versions
/// - Failed to send update package to inverter
/// - Failed to get restart confirmation of inverter after upgrade
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Quanotia.Tools.BandGenerator", "1.0.0.0")]
public class BandSGFirmware : DataBackedBand
{
    /// <summary>
    /// Default constructor of the SGFirmware band
    /// </summary>
    public BandSGFirmware()
        : base(BandForge.GetMetadataFor<BandSGFirmware>(),false)
    {
    }

    /// <summary>
    /// Constructor of the SGFirmware band using the raw bytes
    /// </summary>
    /// <param name="bytes">Bytes of the band</param>
    public BandSGFirmware(byte[] bytes)
        : base(bytes, BandForge.GetMetadataFor<BandSGFirmware>())
    {
    }

    /// <summary>
    /// Constructor of the SGFirmware band using the raw encoded bytes
    /// </summary>
    /// <param name="encodedBytes">Encoded Bytes of the band</param>
    public BandSGFirmware(string encodedBytes)
        : base(encodedBytes, BandForge.GetMetadataFor<BandSGFirmware>())
    {
    }

    /// <summary>
    ///   <para>
    /// Inverter firmware update status text
    /// </para>
    /// </summary>
    public string InverterFirmwareUpdateStatus => GetBufS(0, 50, StringProcessors.GoodweDecode);

    /// <summary>
    ///   <para>
    /// EMS firmware update status text.
    /// </para>
    /// </summary>
    public string EMSFirmwareUpdateStatus => GetBufS(0, 50, StringProcessors.GoodweDecode);

    /// <summary>
    ///   <para>
    /// Meter firmware update status text.
    /// </para>
    /// </summary>
    public string MeterFirmwareUpgradeStatus => GetBufS(0, 50, StringProcessors.GoodweDecode);
}
