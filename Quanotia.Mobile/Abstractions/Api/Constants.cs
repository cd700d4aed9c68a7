/*
 * Holds a shared date format string of day, month and four-digit year.
 */
namespace Quanotia.Mobile.Abstractions.Api
{
    public static class Constants
    {
        public const string DateFormat = "dd/MM/yyyy";
    }
}
