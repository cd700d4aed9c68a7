using System.Collections.Generic;
using NodaTime;

namespace Quanotia.Contracts.SiteSnapshot
{
    /// <summary>
    /// Represents a view of the site at a given moment in time.
    /// </summary>
    /// <remarks>
    /// This is a temporary container used to ferry data barely out of legacy V1 structure 
    /// </remarks>
    public interface ISiteSnapshot
    {
        /// <summary>
        /// Gets the SerialNumber of the inverter.  This should not be used to identify the system
        /// as it is not necessarily unique (and it has special characters that make it a pain to
        /// have to code with it).  Instead, please use ProductId on the InverterData, or
        /// to resolve an ID from a serial number use the device management service.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// The Instant corresponding to the given snapshot.
        /// </summary>
        Instant Timestamp { get; }

        /// <summary>
        /// The snapshot time of the given snapshot, expressed in LocalDateTime
        /// </summary>
        OffsetDateTime? TimestampLocal { get; }

        /// <summary>
        /// Gets a collection of circuits in the snapshot.   This collection will contain
        /// the whole AC grid + load chain
        /// </summary>
        IEnumerable<IUnidirectionalCircuit> Circuits { get; }

        /// <summary>
        /// Gets the energy store attached to this site.   This may be null if no batteries are installed.
        /// </summary>
        IEnergyStore EnergyStore { get; }

        /// <summary>
        /// Gets the solar array attached to this site.   This may be null if this is not reported.
        ///
        /// Normally, this will be null for Quanotia branded hybrid products. There are some known
        /// scenarios where, for example, the WiFi module is not installed on the SmartHybrid and
        /// normal behaviour is not to present any solar information on the front end.
        /// </summary>
        ISolarArray SolarArray { get; }

        /// <summary>
        /// Gets the 3rd party inverter attached to this site.   This may be null if this is not installed.
        /// If this is not null, it signifies that the installation is using a 3rd party Solar Inverter, typically in an
        /// AC-Coupled configuration.
        ///
        /// Normally, this information can be inferred from the <see cref="Circuits">Site Snapshot Circuits</see> collection, however because of some
        /// data modelling issues for Quanotia branded inverters, we extract this information from the inverter directly.
        ///
        /// Certain products may or may not report this property - please refer to inverter technical documentation for more information.
        /// DO NOT assume that because it is null none of these scenarios will occur - consider this an optimisation.
        /// </summary>
        ISolarArray ThirdPartyInverter { get; }

        /// <summary>
        /// Gets the grid connection point information, if the inverter has a dedicated circuit for this purpose (e.g. is
        /// the grid attachment more than just an AC connector on the inverter).  If not, this element will be null.
        /// </summary>
        IGrid Grid { get; }

        /// <summary>
        /// This is a bit of a catch all for carrying fields for the V1 API.
        /// </summary>
        ISite Site { get; }

        /// <summary>
        /// Free text from the device; it may be empty when not captured.
        /// </summary>
        string ModelName { get; }

        /// <summary>
        /// Kept as a string because formats vary by device, unlike RossVersion, which is a Version.
        /// </summary>
        string FirmwareVersion { get; }
    }

}
