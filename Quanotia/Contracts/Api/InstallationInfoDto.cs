/*
 * Gathers an installation's owner, id, address, solar configuration state, string count, panels,
 * NMI fields and optional start date and CSIP settings into one settable object. The constructor
 * copies every argument without checks, and the trailing three parameters are optional and default
 * to null.
 */
using Quanotia.Contracts.ViewModels;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api
{
    public class InstallationInfoDto
    {
        public InstallationInfoDto(string homeOwnerUserId, int? installationId, AddressDto address, ConfigurationStateEnum solarConfigurationState, int numberOfStrings, IEnumerable<PanelConfigurationDto> panels, string nmi, bool nmiOptOut, DateTime? installationStartDate = null, int? csipDnspId = null, string csipExportType = null)
        {
            HomeOwnerUserId = homeOwnerUserId;
            InstallationId = installationId;
            Address = address;
            SolarConfigurationState = solarConfigurationState;
            NumberOfStrings = numberOfStrings;
            // Panels is kept as the sequence passed in, not turned into an array, so a lazy query
            // runs again on each enumeration; numberOfStrings is not checked against it.
            Panels = panels;
            Nmi = nmi;
            NmiOptOut = nmiOptOut;
            InstallationStartDate = installationStartDate;
            CsipDnspId = csipDnspId;
            CsipExportType = csipExportType;
        }

        public string Nmi { get; set; }
        public bool NmiOptOut { get; set; }
        public DateTime? InstallationStartDate { get; set; }
        public int? InstallationId { get; set; }
        public string HomeOwnerUserId { get; set; }
        public AddressDto Address { get; set; }
        public ConfigurationStateEnum SolarConfigurationState { get; set; }
        public int NumberOfStrings { get; set; }
        public IEnumerable<PanelConfigurationDto> Panels { get; set; }
        public int? CsipDnspId { get; set; }
        public string CsipExportType { get; set; }
    }
}
