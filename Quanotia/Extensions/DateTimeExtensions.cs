/*
 * Exposes DateTimeHelper.ToEpoch as an extension method on DateTime.
 */
using System;
using Quanotia.Utils;

namespace Quanotia.Extensions
{
    public static class DateTimeExtensions
    {
        public static long ToEpoch(this DateTime dateTime) => DateTimeHelper.ToEpoch(dateTime);
    }
}
