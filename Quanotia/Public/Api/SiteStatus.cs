/*
 * Site health states; OK is zero and therefore the default value.
 */
namespace Quanotia.Public.Api
{
    public enum SiteStatus
    {
        OK = 0,
        Offline = 1,
        Fault = 2
    }
}
