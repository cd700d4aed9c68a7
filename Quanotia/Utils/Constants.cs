namespace Quanotia.Utils
{
    public static class Constants
    {
        /// <summary>
        /// DD/MM/YYYY format used for communicaitons params.
        /// </summary>
        public const string DateFormat = "dd/MM/yyyy";
    }
}
