using Quanotia.Contracts.Telemetry;
using Quanotia.Dashboard;
using Quanotia.Data;
using Quanotia.Data.Models;
using Quanotia.Data.Repositories;
using Quanotia.Extensions;
using Quanotia.Extensions.Logging;
using Quanotia.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.Services
{
    public class SiteCoordinatorService : ISiteCoordinatorService
    {
        private readonly IProductDbRepository productDbRepository;
        private readonly ISiteRepository siteRepository;
        private readonly IStorageServiceNoRaw storageService;
        private readonly ILoggerService loggerService;
        public SiteCoordinatorService(IProductDbRepository productDbRepository,
                                      ISiteRepository siteRepository,
                                      IStorageServiceNoRaw storageService,
                                      ILoggerService loggerService)
        {
            this.productDbRepository = productDbRepository;
            this.siteRepository = siteRepository;
            this.storageService = storageService;
            this.loggerService = loggerService;
        }

        /// <summary>
        /// Returns the information needed for split phase role selection for a specific device
        /// </summary>
        /// <param name="serialNumber">TheDevice serial number that information is requested to be returned for</param>
        /// <param name="loggedInUserId">The user id that is logged in</param>
        /// <returns>The data about the site coordinator for the device and it's siblings</returns>
        public async Task<List<SiteCoordinatorData>> GetSiteCoordinatorDataAsync(string serialNumber, string loggedInUserId)
        {
            var data = await productDbRepository.GetSiteCoordinatorDataAsync(serialNumber, loggedInUserId).ConfigureAwait(false);
            var returnData = data.ToList();
            returnData = await AugmentWithTelemetryData(returnData).ConfigureAwait(false);
            return returnData;
        }

        /// <summary>
        /// Returns the information needed for split phase role selection for a specific site
        /// </summary>
        /// <param name="siteId">The site id that information is requested to be returned for</param>
        /// <param name="loggedInUserId">The user id that is logged in</param>
        /// <returns>The data about the site coordinator for a site</returns>
        public async Task<List<SiteCoordinatorData>> GetSiteCoordinatorDataBySiteAsync(string siteId, string loggedInUserId)
        {
            var data = await productDbRepository.GetSiteCoordinatorDataBySiteAsync(siteId, loggedInUserId).ConfigureAwait(false);
            var returnData = data.ToList();
            returnData = await AugmentWithTelemetryData(returnData).ConfigureAwait(false);
            return returnData;
        }

        /// <summary>
        /// Based on the single phase/split phase setting and also other rules around configurability, determines what the site coordinator should be
        /// </summary>
        /// <param name="loggedInUserId">The user id that is logged in</param>
        /// <param name="serialNumber">A serial number from the site</param>
        public async Task SetSiteRoleBySerialNumberAsync(string loggedInUserId, string serialNumber)
        {
            var siteData = await siteRepository.GetSiteDataForSerialNumberAsync(loggedInUserId, serialNumber).ConfigureAwait(false);

            // Devices without a manufacture serial are left out of the decision but still get a
            // role below.
            var coordinatorCandidates = siteData
                            .Where(p => p.ManufactureSerialNumber != null)
                            .Select(p => new DecideCoordinatorDto
                            {
                                RossSerialNumber = p.SerialNumber,
                                IsConnected = p.IsConnected.GetValueOrDefault(),
                                RossVersion = p.RossVersion,
                                Model = p.Model,
                                ManufactureDate = p.ManufactureDate ?? DateTime.UtcNow.Date,
                                ManufactureSerialNumber = p.ManufactureSerialNumber.Value,
                                SiteRole = p.SiteRole,
                                IsGridTie = p.IsGridTie
                            }
                            ).ToList();
            var coordinator = SiteCoordinatorHelper.DecideCoordinator(coordinatorCandidates);
            // Every device gets a role. The chosen one becomes coordinator, a device that can be
            // either becomes worker, and otherwise grid-tie devices become dedicated and the rest
            // secondaryCoordinator.
            var newRoles = siteData.Select(p => new SetSiteCoordinatorDataInDto
            {
                SerialNumber = p.SerialNumber,
                Role = p.SerialNumber == coordinator
                        ? PhaseRole.Coordinator.ToString()
                        : SiteCoordinatorHelper.CanBeCoordinatorOrWorker(p.IsConnected.GetValueOrDefault(), p.RossVersion, p.IsGridTie) ? PhaseRole.Worker.ToString() : p.IsGridTie?PhaseRole.GridTie.ToString():PhaseRole.SecondaryCoordinator.ToString() // We simply set it to worker if can be coordiantor or worker , but since coordinator will retain that role (with the test above) the worker won't get pissed off
            }
            ).ToList();

            //Perform validation to see if can change roles
            string validationError = await ValidateSiteCoordinatorAsync(newRoles).ConfigureAwait(false);
            // Nothing is written when validation fails.
            if (!string.IsNullOrEmpty(validationError))
            {
                // There was an issue with validation - throw exception so that logic does not keep trying
                throw new Exception(validationError);
            }

            // We'll delegate pushing down to the data access layer
            var deviceConfiguration = newRoles.Select(p => new SiteCoordinatorData
            {
                SelectedRole = p.Role,
                SerialNumber = p.SerialNumber
            }).ToList();

            // The site id comes from the first device; all are taken to share one site.
            var coordinatorConfiguration = new SiteCoordinatorConfiguration(siteData?.FirstOrDefault()?.SiteId, deviceConfiguration);

            var result = await productDbRepository.SetSiteCoordinatorDataAsync(coordinatorConfiguration).ConfigureAwait(false);
        }

        /// <summary>
        /// Sets the new role based on the data passed. 
        /// </summary>
        /// <param name="siteCoordinatorConfiguration">the data to set the role to.</param>
        /// <returns>A signal of the changes made - this is based on whether all are installed.
        /// If they are all installed then it's a changae for the SpecificationsO2, if not then the changed data is in the AquisitionStatus object</returns>
        public async Task<SiteCoordinatorConfiguration> SetCoordinatorDataAsync(SiteCoordinatorConfiguration siteCoordinatorConfiguration)
        {
            var dbChange = await productDbRepository.SetSiteCoordinatorDataAsync(siteCoordinatorConfiguration).ConfigureAwait(false);
            return dbChange;
        }

        /// <summary>
        /// Checks if the new settings are appropriate based on site conditions
        /// </summary>
        /// <param name="siteData">Should include, serial number, desired role, 
        /// and the device id if the device is connected (we use this to go to the site and check other conditions)
        /// </param>
        /// <returns>A validation error message, or an empty string when the settings are valid</returns>
        internal async Task<string> ValidateSiteCoordinatorAsync(List<SetSiteCoordinatorDataInDto> siteData)
        {
            var validateData = await productDbRepository.GetSiteInforByProductNoPermissionCheckAsync(siteData).ConfigureAwait(false);

            var serialNumberDevices = new List<SetSiteCoordinatorDataOutDto>();

            // Roles may only be set within one site.
            if (validateData.Select(p => p.SiteId).Distinct().Count() > 1)
            {
                return "You cannot update products from different sites";
            }

            // Create full data set
            var validateDataToUpdate = validateData.ToList();
            foreach (var sdata in siteData)
            {
                // Find throws when a serial has no stored site info, so every submitted serial
                // must exist in the stored site data.
                validateDataToUpdate.Find(p => p.SerialNumber == sdata.SerialNumber).Role = sdata.Role;
            }

            foreach (var vdata in validateDataToUpdate)
            {
                // Each version string is parsed here, so a malformed version fails the whole
                // validation.
                validateDataToUpdate.Find(p => p.SerialNumber == vdata.SerialNumber).VersionObject = new RossVersion(vdata.Version).RossVersionNumber;
                // Only connected devices (those with a device id) are collected.
                if (!string.IsNullOrEmpty(vdata.DeviceId))
                {
                    serialNumberDevices.Add(new SetSiteCoordinatorDataOutDto
                    {
                        SerialNumber = vdata.SerialNumber,
                        DeviceId = vdata.DeviceId,
                        Role = vdata.Role
                    });
                }
            }

            //Only allow one coordinator in the site
            if (validateDataToUpdate.Where(p => p.Role == PhaseRole.Coordinator.ToString()).Count() > 1)
            {
                return "You can only have one Coordinator per site";
            }

            //Need to have at least one coordinator in the site
            if (validateDataToUpdate.Where(p => p.Role == PhaseRole.Coordinator.ToString()).Count() == 0)
            {
                return "You cannot have a site without Coordinator";
            }

            // An empty string means the roles are valid.
            return "";
        }

        /// <summary>
        /// Items are changed in place and the same list is returned.
        /// </summary>
        internal async Task<List<SiteCoordinatorData>> AugmentWithTelemetryData(List<SiteCoordinatorData> data)
        {
            foreach (var item in data)
            {
                try
                {
                    var computerName = item.ComputerName;
                    // A stored computer name wins; telemetry is read only when it is missing.
                    if (string.IsNullOrEmpty(computerName))
                    {
                        // Telemetry is fetched at the exact latest-telemetry time, converted to
                        // epoch.
                        if (item.LatestTelemetryUtc != null && !string.IsNullOrEmpty(item.SerialNumber))
                        {
                            var serialNumber = item.SerialNumber;
                            var latestData = await storageService.GetRossTelemetryAtAsync(serialNumber, item.LatestTelemetryUtc.Value.ToEpoch()).ConfigureAwait(false);
                            if (latestData!=null)
                                computerName = latestData?.RossDeviceTelemetry?.OuijaBoard?.ComputerName;
                        }
                    }
                    item.ComputerName = computerName;
                    if (string.IsNullOrEmpty(item.ComputerName))
                    {
                        loggerService.Info($"No telemetry found for serial number '{item.SerialNumber}' at '{item.LatestTelemetryUtc}'");
                    }

                }
                catch (Exception ex)
                {
                    // A failure for one device is logged and the loop goes on, so one bad record
                    // does not block the others.
                    loggerService.Error("Failed to augment with computername for serial number '" + item.SerialNumber + "'.  Message: " + ex.Message);
                }
            }

            return data;
        }
    }
}
