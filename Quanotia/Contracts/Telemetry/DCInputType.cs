/*
 * Maps ushort codes 0–3 to a channel count equal to the code plus one.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum DCInputType : ushort
    {
        OneInputChannel = 0,
        TwoInputChannels = 1,
        ThreeInputChannels = 2,
        FourInputChannels = 3
    }
}
