using System;

namespace Quanotia.Utils
{
    public static class GuidExtensions
    {
        public static string ToBase64String(this System.Guid uuid)
        {
            // A GUID's 16 bytes encode to 24 Base64 characters ending in "==" padding, and keeping
            // the first 22 drops that padding.
            return Convert.ToBase64String(uuid.ToByteArray()).Substring(0, 22);
        }
    }
}
