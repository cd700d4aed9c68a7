/*
 * Maps a device type, plus an optional model, firmware and rossBigVersion that default to Unknown
 * or zero, to candidate HardwareSettings.
 */
using Quanotia.Contracts.Api.Metadata;
using System.Collections.Generic;

namespace Quanotia.HardwareConfigurations
{
    public interface IHardwareConfigurationProvider
    {
        IEnumerable<HardwareSettings> TryIdentifyDevice(HardwareType hardwareType, HardwareModel hardwareModel = HardwareModel.Unknown, ushort firmwareVersion = 0, ushort rossBigVersion = 0);
    }
}
