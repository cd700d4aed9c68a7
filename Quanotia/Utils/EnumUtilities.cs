using System;
using System.ComponentModel;
using Quanotia.Extensions;

namespace Quanotia.Utils
{
    public static class EnumUtilities
    {
        /// <summary>
        /// Parses a member name; an empty or unknown name throws ArgumentException.
        /// </summary>
        public static T ParseEnumOrThrow<T>(string value) where T : struct, Enum
        {
            return Enum.Parse<T>(value);
        }

        /// <summary>
        /// The member's [Description], or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return value.GetAttributeOrNull<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>
        /// The member's [Display] name, or its name when it has none.
        /// </summary>
        public static string GetDisplayName(this Enum value)
        {
            return value.GetDisplayAttributeOrNull()?.GetName() ?? value.ToString();
        }
    }
}
