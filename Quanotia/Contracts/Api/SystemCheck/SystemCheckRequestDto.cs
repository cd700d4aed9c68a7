/*
 * Request that starts a system check, with a free-text reason.
 */
namespace Quanotia.Contracts.Api.SystemCheck
{
    public class SystemCheckRequestDto
    {
        public SystemCheckRequestDto(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; set; }
    }
}
