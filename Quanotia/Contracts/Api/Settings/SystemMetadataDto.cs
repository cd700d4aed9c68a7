namespace Quanotia.Contracts.Api.Settings
{
    using System;
    using System.Linq;

    /// <summary>
    /// Contains the combined data from a solar system's TwinCat and Cloud Engine ("Device" model).
    /// </summary>
    public class SystemMetadataDto
    {
        /// <summary>
        /// Gets or sets a value indicating whether this system exists. When false, indicates that the system
        ///  has no entry in the database.
        /// </summary>
        public bool DeviceExists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is registered. Null means "not yet known."
        /// </summary>
        public bool? IsRegistered { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is online. Null means "not yet known."
        /// </summary>
        public bool? IsOnline { get; set; }

        /// <summary>
        /// Version, ModelName, DeviceId and FirmwareVersion have no defaults and stay null until
        /// filled.
        /// </summary>
        public Version Version { get; set; }

        public string ModelName { get; set; }

        /// <summary>
        /// Nullable, so a missing device id reads as null instead of Guid.Empty.
        /// </summary>
        public Guid? DeviceId { get; set; }

        public string FirmwareVersion { get; set; }
    }
}
