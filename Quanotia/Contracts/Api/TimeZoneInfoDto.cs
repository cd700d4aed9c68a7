/*
 * Holds a time zone as both an Iana id and a Posix id, fixed at construction.
 */
namespace Quanotia.Contracts.Api
{
    public class TimeZoneInfoDto
    {
        public TimeZoneInfoDto(string ianaId, string posixId)
        {
            IanaId = ianaId;
            PosixId = posixId;
        }

        public string IanaId { get; }
        public string PosixId { get; }
    }
}
