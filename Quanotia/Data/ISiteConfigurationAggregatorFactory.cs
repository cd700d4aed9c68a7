/*
 * Contract that picks a site aggregator for a public site id and its devices.
 */
using System.Collections.Generic;
using Quanotia.Dashboard;

namespace Quanotia.Data
{
    public interface ISiteConfigurationAggregatorFactory
    {
        ISiteConfigurationAggregator GetSiteAggregator(string publicSiteId, IEnumerable<BaseAboutDevice> siteDevices);
    }
}
