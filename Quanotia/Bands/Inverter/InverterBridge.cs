using Microsoft.Extensions.Logging;
using NodaTime;
using Quanotia.Bands.Batteries;
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.Api.GridSafety;
using Quanotia.Contracts.Api.Settings;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Extensions;
using Quanotia.Units;
using Quanotia.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using DateTime = System.DateTime;

namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Provides a mechanism for accessing each band independently.
    /// Will pass information on, to the Frames themselves.
    /// </summary>
    public interface IInverterBridge
    {
        /// <summary>
        /// List bands that have been setup (AKA the inverter is subscribed to these bands).
        /// Note this just the list of names in <see cref="InverterBridge._bandTypes"/>.
        /// </summary>
        /// <returns>List of names</returns>
        List<string> ListSetupBands();

        /// <summary>
        /// List bands that have been setup (AKA the inverter is subscribed to these bands).
        /// Note this just the list of types in <see cref="InverterBridge._bandTypes"/>.
        /// </summary>
        /// <returns>List of names</returns>
        List<Type> ListBandTypes();

        /// <summary>
        /// A a new band type, which we accept measurements from.
        /// </summary>
        /// <typeparam name="T">Band type</typeparam>
        void SetupBand<T>(bool writeOnlyBand = false) where T : DataBackedBand, new();

        /// <summary>
        /// Override the type of a specific band.
        /// </summary>
        /// <param name="writeOnlyBand">Whether the band configured with write only</param>
        /// <typeparam name="T1">Band type originally setup</typeparam>
        /// <typeparam name="T2">New band type</typeparam>
        void OverrideBand<T1, T2>(bool writeOnlyBand = false) where T1 : DataBackedBand, new()
                                                       where T2 : DataBackedBand, new();

        /// <summary>
        /// Are all known bands now having a value (which isn't expired?)
        /// </summary>
        bool HasReadAllKnownBands();

        /// <summary>
        /// Get the latest version of the band stored.
        /// </summary>
        /// <param name="includeStale">Return value even if it is stale</param>
        /// <typeparam name="T">The real type of the band to get</typeparam>
        T GetLatestBandDataFor<T>(bool includeStale = true) where T : class, IBand;

        /// <summary>
        /// Get the latest version of the band stored.
        /// </summary>
        /// <param name="includeStale">Return value even if it is stale</param>
        /// <typeparam name="T">The real type of the band to get</typeparam>
        IDataFrame<T> GetLatestFrameFor<T>(bool includeStale = true) where T : class, IBand;

        /// <summary>
        /// Get all the values in this band, which were received since the threshold (AKA measured, within this duration).
        /// </summary>
        /// <param name="sinceDuration">No value means they all should be returned. E.G. All Duration.Zero, should return the last one.</param>
        /// <returns>Ordered frames, where the first is the least recent</returns>
        IEnumerable<IDataFrame<T>> GetAllFramesFor<T>(Duration? sinceDuration) where T : class, IBand;

        /// <summary>
        /// Get the latest frames, excluding any which have expired.
        /// </summary>
        IEnumerable<IDataFrame<IBand>> GetAllLatestFrames();

        /// <summary>
        /// Determine if there data in any band which isn't expired.
        /// </summary>
        /// <param name="sinceDuration">Since when was said data measured</param>
        /// <returns>Does it now exist.</returns>
        bool HasRecentFrames(Duration sinceDuration);

        /// <summary>
        /// Serial Number related to the inverter
        /// </summary>
        string GetSerialNumber();

        /// <summary>
        /// Identifies the inverters model - used to fetch firmware.
        /// </summary>
        string GetModelName();

        /// <summary>
        /// Firmware version string - useful to see which bands are supported by this inverter firmware.
        /// </summary>
        string GetFirmwareVersionString();
    }

    /// <summary>
    /// Reads the inverter through its bridge and exposes the derived state.
    /// </summary>
    public interface IInverterReader
    {
        string HardwareConfigurationName { get; }

        Quanotia.HardwareConfigurations.HardwareSettings HardwareSettings { get; }

        IInverterBridge InverterBridge { get; }

        List<string> ListBandNames();

        List<Type> ListBandTypes();

        string GetSerialNumber();

        string GetModelName();

        string GetFirmwareVersionString();

        List<TelemetryFrame> GetLatestFramesAsTelemetry();

        bool SupportHighVoltageBatteries();

        (Instant? timeUtc, Duration? latencyServerToInverter, Duration? latencyNetwork) GetInverterTimeData();

        bool HasInverterComms();

        (bool Ready, string WaitingReason) IsReadyForSettings();

        decimal? GetGoodwePowerFactorFromRPControlValue();

        InverterEnvironmentSettings GetInverterEnvironmentSettings();

        bool HasRequiredBatteryDataLoaded();

        bool IsGridDisconnected();

        bool HasGroundFault();

        TimeSpan? GetBatteryActivePeriod();

        bool HasKeepBatteryVoltageOn();

        bool IsBatteryDischarging();

        Dictionary<string, Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSettingDesired> GetInverterDefaults();

        bool? IsAnyBackupCircuitActiveVeryRecently();

        (Duration, Watt)? GetTotalBackupCircuitPower();

        (Duration, Watt)? GetTotalPVGenerationPower();

        bool? HasAnyPV();

        Ampere? GetBatteryCurrentPositiveIsCharging();

        bool IsOuijaPotentiallyOnBackupCircuit();

        Volt? GetBatteryVoltageMeasuredByInverter();

        InverterEnergySources GetPossibleEnergySources();

        bool CanPossiblyChargeBatteries();
    }

    /// <summary>
    /// Inverter bridge which also carries the device telemetry context.
    /// </summary>
    public interface IInverterTelemetryBridge : IInverterBridge
    {
        RossDeviceTelemetry RossDeviceTelemetry { get; }

        ProductLocalTimeTelemetry TelemetryLocalTime { get; }

        IClock Clock { get; }

        InverterCommsStatus InverterCommunicationStatus { get; }

        string GetRossDeviceId();

        DateTime? GetLocalTimeFromUtcTimestamp(DateTime? itemTimestampUtc);
    }

    /// <summary>
    /// Value 1 is not assigned, so a raw byte of 1 casts to an unnamed value.
    /// </summary>
    public enum InverterCommsStatus : byte
    {
        /// <summary>
        /// Zero is Untested, so a default value means comms were never checked.
        /// </summary>
        Untested = 0,
        Failed = 2,
        Degraded = 3,
        Success = 4,
        None = 5,
        Unknown = 6,
    }

    /// <summary>
    /// Sources combine as bits, e.g. PV with Battery is 6; None is zero and means no source.
    /// </summary>
    [Flags]
    public enum InverterEnergySources
    {
        None = 0,
        AC = 1,
        Battery = 2,
        PV = 4,
    }
}
