using Quanotia.Units;

namespace Quanotia.Utils
{
    public static class GridStateHelper
    {
        /// <summary>
        /// The test is strictly greater, so exactly 180 V counts as inactive.
        /// </summary>
        public static bool IsActiveAustralia(Volt voltage)
        {
            return voltage > (Volt)180;
        }
    }
}
