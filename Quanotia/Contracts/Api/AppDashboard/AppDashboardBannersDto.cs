/*
 * Carries banner content for the app dashboard: a visibility flag, a title and the banners to
 * show.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.AppDashboard
{
    public class AppDashboardBannersDto
    {
        public AppDashboardBannersDto(
            bool showable,
            string title,
            IEnumerable<BannerDto> banners)
        {
            Showable = showable;
            Title = title;
            Banners = banners;
        }

        public bool Showable { get; }

        public string Title { get; }

        /// <summary>
        /// Banners alone has a setter, so the sequence can be replaced after construction.
        /// </summary>
        public IEnumerable<BannerDto> Banners { get; set; }
    }
}
