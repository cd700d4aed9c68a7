namespace Quanotia.Units.Extensions
{
    public static class UnitExtensions
    {
        /// <summary>
        /// Prefixed form of the unit with the given number of decimals, as UnitEx.ToString gives it.
        /// </summary>
        public static string ToString(this IUnit value, int decimals)
        {
            return UnitEx.ToString(value, decimals);
        }
    }
}
