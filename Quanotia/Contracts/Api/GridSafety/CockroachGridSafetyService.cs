/*
 * Declares the grid safety profile service contract and the kinds of profile mapping error. Its
 * methods look up, describe and apply AS/NZS 4777 grid safety profiles for a device identified by
 * serial number. They also check compatibility and patch device settings intents. Most members are
 * asynchronous.
 */
using Microsoft.Extensions.Logging;
using NodaTime;
using Quanotia.Bands;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts;
using Quanotia.Contracts.Api.GridSafety;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.ViewModels;
using Quanotia.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Quanotia.Contracts.Api.GridSafety
{
    public interface IGridSafetyProfileService
    {
        Task<long> ApplySafetyCountryDetailAsync(string serialNumber, string deviceId, Guid profileId, string correlationId, bool force = false);

        Task<bool> IsDeviceCompatibileWithGridSafetyProfilesAsync(AS4777ProfileStandardBitFieldEnum standard, string serialNumber);
        Task<GridSafetyProfileSnapshotDto> GetActiveSafetyCountryAsync(string serialNumber);

        /// <summary>
        /// serialNumber defaults to null, so callers may omit it.
        /// </summary>
        Task<IEnumerable<GridSafetyProfileDescriptionDto>> GetSafetyCountriesAsync(string serialNumber = null);
        Task<GridSafetyProfileDescriptorDto> GetSafetyCountryDetailAsync(string serialNumber, Guid profileId);
        Task<IReadOnlyCollection<string>> CheckForProfileMappingInconsistenciesAsync();
        Task<string> GetNameForGridProfile(Guid profileId);
        /// <summary>
        /// Synchronous, unlike most members here: it takes an intent and returns a
        /// DeviceSettingsIntent for the given profile.
        /// </summary>
        DeviceSettingsIntent PatchDeviceIntentForProfile(DeviceSettingsIntent intent, Guid profileId, string correlationId);
        Task<bool> SupportsAS477722020GridProfilesAsync(string serialNumber);
        Task<bool> IsInstallationLocalDateAfterAS4777Applied(string serialNumber);
        LocalDate GetLastDayBeforeAS47772020MustApply();
        /// <summary>
        /// Returns a delegate instead of applying changes itself. The caller invokes it later with
        /// the desired settings and a dictionary.
        /// </summary>
        Task<Action<RossDesiredSettings, Dictionary<string, object>>> GetGridSafetyPatcherForProfileAsync(ICommonSettingsBuilder settingsBuilder, DeviceSettingsDto deviceSettingsDto, Guid profileId, string correlationId, bool force = false);
    }

    /// <summary>
    /// Categories of problem found when mapping profile settings.
    /// </summary>
    public enum MappingErrorType
    {
        MissingSetting,
        Duplicate,
        InvalidPath,
        MissingHardwareConfiguration,
    }
}
