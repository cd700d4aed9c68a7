/*
 * Byte-sized phase results starting at 0x01, so a zero byte or default value has no name.
 */
namespace Quanotia.Contracts.Bluetooth.MeterTest
{
    public enum TestPhaseResultEnum : byte
    {
        NotTested = 0x01,
        Pass = 0x02,
        Fail = 0x03,
        Inconclusive = 0x04,
        CtPolarityWrong = 0x05,
        UnableToPassHardMax = 0x06,
        InaccurateWattmeterOrCt = 0x07
    }
}
