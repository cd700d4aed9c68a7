/*
 * Parses an object's text as an int or bool, yielding null or the supplied default when parsing
 * fails. A null object is read as empty text.
 */
namespace Quanotia.Utils
{
    public static class ObjectExtensions
    {
        public static int? TryToIntOrNull(this object value)
        {
            int i;
            if (int.TryParse((value ?? "").ToString(), out i))
            {
                return i;
            }

            return null;
        }

        public static bool TryToBoolOrDefault (this object value, bool defaultValue)
        {
            // bool.TryParse accepts only "true" or "false" in any letter case, so "1" yields the
            // default.
            if (!bool.TryParse((value ?? "").ToString(), out var b))
            {
                b = defaultValue;
            }

            return b;
        }
    }
}
