/*
 * Two inclusive uint ranges, 5000 to 5999 and 6000 to 6999, that sit back to back without
 * overlapping.
 */
namespace Quanotia.Contracts.Telemetry
{
    public static class ErrorCodeOffsets
    {
        // 用于非ProMode的errcode偏移
        public const uint EMSNotProStart = 5000;
        public const uint EMSNotProEnd = 5999;
        
        // 用于Pro Mode的errcode偏移
        public const uint EMSProStart = 6000;
        public const uint EMSProEnd = 6999;
    }
}
