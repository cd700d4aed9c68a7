/*
 * Byte code selecting a level; zero is High, the default value.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum GridWaveQualityLevelCheck : byte
    {
        High = 0,
        Low = 1,
        Close = 2
    }
}
