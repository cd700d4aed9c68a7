using System;
using Quanotia.Contracts.ViewModels;

namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Identity-card columns plus the model's display name from dbo.HardwareModel.
    /// </summary>
    internal class InternalInverterIdCardWithDisplay : InternalInverterIdentityCard
    {
        public string ModelDisplayName { get; set; }

        /// <summary>
        /// A software version that does not parse is passed on as null.
        /// </summary>
        public InverterIdCardWithDisplay GetInverterIdCardWithDisplay(string serialNumber) =>
            new InverterIdCardWithDisplay(serialNumber, ModelName, ModelDisplayName, FirmwareVersion,
                Version.TryParse(SoftwareVersion, out var version) ? version : null, HardwareConfig);
    }
}
