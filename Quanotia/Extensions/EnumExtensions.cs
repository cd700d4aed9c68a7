using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Quanotia.Extensions
{
    /// <summary>
    /// Reads the attributes placed on an enum member.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The attribute of the given type on the member, or null when the member has none or the
        /// value names no member.
        /// </summary>
        public static TAttribute GetAttributeOrNull<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            return value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
        }

        public static DisplayAttribute GetDisplayAttributeOrNull(this Enum value)
        {
            return value.GetAttributeOrNull<DisplayAttribute>();
        }
    }
}
