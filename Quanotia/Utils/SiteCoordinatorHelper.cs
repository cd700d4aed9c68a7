/*
 * Decides which units at a site may act as coordinator or worker and picks the coordinator's
 * serial number, with RossVersion supplying the firmware gating. DecideCoordinator keeps an
 * existing coordinator when exactly one is marked, and otherwise picks the earliest-manufactured
 * eligible unit. CreateHostName builds the .local host name for a serial.
 */
using Quanotia.Contracts.DeviceSettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Utils
{
    public class SiteCoordinatorHelper
    {
        /// <summary>
        /// Shared instance used only to put the role's display name into the duplicate-coordinator
        /// error.
        /// </summary>
        private static SiteCoordinatorDisplayNames siteCoordinatorDispalyNames = new SiteCoordinatorDisplayNames();


        public static bool CanBeCoordinatorOrWorker(bool isConnected, Version rossVersion, bool isGridTie)
        {
            // Firmware gating is applied before the role checks, so an EMS 4.0 or 4.1 unit fails
            // here.
            var softwareVersion = new RossVersion(rossVersion);
            
            return softwareVersion.SupportsSiteCoordinator && CanBeCoordinatorOrWorker(isConnected, isGridTie);
        }

        public static bool CanBeCoordinatorOrWorker(bool isConnected, bool isGridTie)
        {
            // Both roles require a unit that is not grid-tie and a worker needs nothing more, so
            // this reduces to !isGridTie and isConnected does not change the result.
            return CanBeACoordinator(isConnected, isGridTie) || CanBeAWorker(isConnected, isGridTie);
        }

        private static bool CanBeACoordinator(bool isConnected, bool isGridTie)
        {
            return isConnected && !isGridTie;
        }

        private static bool CanBeAWorker(bool isConnected, bool isGridTie)
        {
            return !isGridTie;
        }

        public static string DecideCoordinator(List<DecideCoordinatorDto> siteData)
        {
            
            if (siteData.Any(p => p.SiteRole == Dashboard.PhaseRole.Coordinator.ToString()))
            {
                try
                {
                    // Single throws when more than one entry holds the coordinator role, and the
                    // catch turns that into an error naming the role.
                    return siteData.Single(p => p.SiteRole == Dashboard.PhaseRole.Coordinator.ToString()).RossSerialNumber;
                }
                catch
                {
                    throw new Exception("There can be only one " + siteCoordinatorDispalyNames.GetDisplayName(Dashboard.PhaseRole.Coordinator.ToString()) + " per site");
                }
            }
            else
            { 
                // The first pass keeps connected, non-grid-tie units whose firmware supports site
                // coordination and sorts them by earliest ManufactureDate, with
                // ManufactureSerialNumber breaking ties; of two units made the same day, the lower
                // serial wins.
                var answer =  siteData.Select(p => new {
                        p.RossSerialNumber,
                        CanBeCoordinator = new RossVersion(p.RossVersion).SupportsSiteCoordinator && CanBeACoordinator(p.IsConnected, p.IsGridTie),
                        p.ManufactureDate,
                        p.ManufactureSerialNumber
                    }).Where(p => p.CanBeCoordinator)
                    .OrderBy(p => p.ManufactureDate)
                    .ThenBy(p => p.ManufactureSerialNumber)
                    .FirstOrDefault();

                // The fallback drops the firmware check but still needs the unit to be connected
                // and not grid-tie.
                if (answer == null)
                {
                    // try ignore rosss
                    answer = siteData.Select(p => new {
                            p.RossSerialNumber,
                            CanBeCoordinator = CanBeACoordinator(p.IsConnected, p.IsGridTie),
                            p.ManufactureDate,
                            p.ManufactureSerialNumber
                        }).Where(p => p.CanBeCoordinator)
                        .OrderBy(p => p.ManufactureDate)
                        .ThenBy(p => p.ManufactureSerialNumber)
                        .FirstOrDefault();
                }

                // An empty list, or one with no connected non-grid-tie unit, yields an empty
                // string.
                return answer?.RossSerialNumber ?? string.Empty;
            }
        }

        public static string CreateHostName(string serialNumber, bool isGen3)
        {
            if (isGen3)
            {
                return $"{serialNumber}.local";
            }
            else
            {
                // Only 16-character serials starting with RB are mapped: "RB123456ABCD7890" gives
                // "REDB1234567890.local", dropping characters 8 to 11, and other serials get an
                // empty string.
                if (serialNumber.StartsWith("RB") && serialNumber.Length == 16)
                {
                    var first6 = serialNumber.Substring(2, 6);
                    var last4 = serialNumber.Substring(12, 4);
                    return $"REDB{first6}{last4}.local";
                }
                else
                {
                    return "";
                }
            }
            
        }
        
    }
    
}
