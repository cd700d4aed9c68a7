namespace Quanotia.Data.Models
{
    /// <summary>
    /// One time zone under both naming schemes.
    /// </summary>
    public class TimeZoneInfoModel
    {
        public TimeZoneInfoModel(string ianaId, string posixId)
        {
            IanaId = ianaId;
            PosixId = posixId;
        }

        /// <summary>
        /// This is the time zone id string used by NodaTime, e.g. Australia/Brisbane.
        /// </summary>
        public string IanaId { get; }

        /// <summary>
        /// This is the time zone id string used by java/mysql (and other devices), e.g. Australia/QLD.
        /// </summary>
        public string PosixId { get; }
    }
}
