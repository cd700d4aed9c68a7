/*
 * Chooses the aggregator for a site from its device list. A private step sorts the devices into a
 * configuration, and GetSiteAggregator maps that configuration to a new aggregator that shares the
 * factory's logger. One device maps to SingleDeviceSite, several devices on one phase need exactly
 * one Coordinator, and several devices each on its own phase are accepted. Any other mix throws.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Quanotia.Data;
using Quanotia.Data.Models;
using Quanotia.Dashboard;
using Quanotia.Extensions.Logging;
using Quanotia.Services.SiteConfigurations;

namespace Quanotia.Services.SiteOverview
{
    public class SiteConfigurationAggregatorFactory : ISiteConfigurationAggregatorFactory
    {
        private readonly ILoggerService logger;

        public SiteConfigurationAggregatorFactory(ILoggerService logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public ISiteConfigurationAggregator GetSiteAggregator(string publicSiteId, IEnumerable<BaseAboutDevice> siteDevices)
        {
            SiteConfiguration siteConfigurationId = GetConfigurationIdForSiteDevices(siteDevices);

            ISiteConfigurationAggregator siteAggregator;
            switch(siteConfigurationId)
            {
                case SiteConfiguration.SingleDeviceSite:
                    siteAggregator = new SingleDeviceSite(logger);
                    break;
                case SiteConfiguration.MultiSiteAllDifferentPhases:
                    siteAggregator = new MultiSiteAllDifferentPhases(logger);
                    break;
                case SiteConfiguration.MultiSiteAllSamePhase:
                    siteAggregator = new MultiSiteAllSamePhase(logger);
                    break;
                default:
                    // Reached only by enum values that have no case above; the classification
                    // below returns only the three values handled here.
                    throw new Exception($"ISiteConfigurationAggregator for {siteConfigurationId.GetType()} not linked up.");
            }
            return siteAggregator;
        }
        
        private enum SiteConfiguration
        {
            SingleDeviceSite,
            MultiSiteAllDifferentPhases,
            MultiSiteAllSamePhase,
            MultiSiteBothSameAndDifferentPhases
        }

        private static SiteConfiguration GetConfigurationIdForSiteDevices(IEnumerable<BaseAboutDevice> siteDevices)
        {
            // The count comes from a full ToList; an empty sequence skips this branch and First
            // below throws.
            if (siteDevices.ToList().Count == 1)
            {
                return SiteConfiguration.SingleDeviceSite;
            }

            Phase firstPhase = siteDevices.First().Phase;
            // For example, three devices on one phase with one Coordinator pass, while zero or two
            // Coordinators throw.
            if (siteDevices.All(d => d.Phase == firstPhase)) // single phase with Coordinator and follower
            {
                int coordinatorCount =  siteDevices.Count(d => d.PhaseRole == PhaseRole.Coordinator);
                if(coordinatorCount == 0 || coordinatorCount > 1)
                    throw new Exception("Invalid site configuration. Must have one Coordinator per phase.");

                return SiteConfiguration.MultiSiteAllSamePhase;
            }

            IEnumerable<Phase> phases = siteDevices.Select(d => d.Phase);

            // Each phase must occur exactly once: phases A, B, C pass, while A, A, B fail this
            // check and the earlier one and reach the throw below.
            if (phases.All(p => siteDevices.Where(d => d.Phase == p).Count() == 1)) // all different phases
            {
                return SiteConfiguration.MultiSiteAllDifferentPhases;
            }

            throw new Exception("Unsupported. Your site configuration is currently unsupported.");
        }
    }
}
