using System;
using System.Collections.Generic;
using NodaTime;
using static Quanotia.Contracts.Telemetry.SystemStatus.SystemStatusEnums;
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Normal, hybrid storage capable inverter from Quanotia SmartHybrid1.0 and above
    /// is a Quanotia branded product primarily designed for the south-east asia markets.
    /// </summary>
    public interface IRbSmartHybridSnapshot : ISiteSnapshot
    {
        /// <summary>
        /// Gives the best available snapshot corresponding to the inverter reported time.   This field
        /// will be null if the inverter has no idea what time it is, or if it has become idle and no longer
        /// has power left.
        /// </summary>
        LocalDateTime? InverterTimeLocal { get; }

        /// <summary>
        /// Gets the PV circuits that are attached directly to the inverter.    Please note that there
        /// are data modelling implications for sites running ThirdPartyInverter.  Please see that member
        /// of the parent class for more information.
        /// </summary>
        IReadOnlyCollection<IBasicCircuit> PVs { get; }

        /// <summary>
        /// Gets the current inverter mode, or null if the inverter mode is unknown. 
        /// </summary>
        InverterModeValue? InverterMode { get; }

        /// <summary>
        /// Gets the current inverter mode power. 
        /// </summary>
        Watt? InverterModePower { get; }

        /// <summary>
        /// Gets the current long-term inverter requested mode (e.g. signed by the Sense UI)
        /// </summary>
        InverterModeValue? InverterModeRequested { get; }

        /// <summary>
        /// Gets the current long-term inverter requested mode power (e.g. signed by the Sense UI)
        /// </summary>
        Watt? InverterModePowerRequested { get; }

        /// <summary>
        /// Gets the current inverter work mode.
        /// </summary>
        ESWorkModeValue? InverterWorkMode { get; }

        /// <summary>
        /// Gets the attached battery configured for the network, or null if no batteries are installed.
        /// </summary>
        IEnergyStore EnergyStoreAsSeenByInverter { get; }

        /// <summary>
        /// Gets the current battery cabinet temperatures, which may be null if there are no dedicated sensors.
        /// </summary>
        IBatteryCabinet BatteryCabinet { get; }
        /// <summary>
        /// May be empty when no errors are reported; consumers should iterate rather than assume a
        /// count.
        /// </summary>
        IEnumerable<IError> Errors { get; }

        /// <summary>
        /// The version of rross in the inverter, if this was captured.
        /// </summary>
        Version RossVersion { get; }

        /// <summary>
        /// The version of the quanotia operating system running on the inverter, if this was captured.
        /// </summary>
        string OSVersion { get; }

        /// <summary>
        /// This reflects the inverter's own view, which can disagree with whether
        /// EnergyStoreAsSeenByInverter is null.
        /// </summary>
        bool InverterReportsConnectedBattery { get; }
    }
}
