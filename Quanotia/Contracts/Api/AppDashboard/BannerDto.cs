/*
 * Describes one banner: a link, an image, whether the link opens in a browser, and the Conditions
 * attached to it.
 */
namespace Quanotia.Contracts.Api.AppDashboard
{
    public class BannerDto
    {
        public BannerDto(
            string link,
            string image,
            bool isBrowserOpen,
            Conditions conditions)
        {
            Link = link;
            Image = image;
            IsBrowserOpen = isBrowserOpen;
            Conditions = conditions;
        }

        public string Link { get; }

        public string Image { get; }

        public bool IsBrowserOpen { get; }

        public Conditions Conditions { get; }
    }
}
