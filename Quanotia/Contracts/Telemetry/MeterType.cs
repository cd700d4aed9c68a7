namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// Should have come straight from GoodWes C enum. i.e. 'enum METER_TYPE'
    /// </summary>
    public enum MeterType : ushort
    {
        /// <summary>
        /// SinglePhase is 0, so an unset value reads as a single-phase meter.
        /// </summary>
        SinglePhase = 0x0000,
        ThreePhaseThreeWire = 0x0001,
        ThreePhaseFourWire = 0x0002,
        HomeKit = 0x0003,
        TwoCTs = 0x0004
    }
}
