namespace Quanotia.Bands.Batteries
{
    /// <summary>
    /// Gives a bit extra information over and above what is found in <see cref="BandPYL_42.v111"/>.
    /// </summary>
    public interface IBandHVEI : IBand
    {
        /// <summary>
        /// Manufacture Name
        /// (Max 17 characters ASCII)
        /// </summary>
        string ManufacturersName { get; }

        /// <summary>
        /// Device Code
        /// Product Series Code
        /// (Max 17 characters ASCII)
        /// </summary>
        string DeviceCode { get; }

        /// <summary>
        /// Version Number
        /// </summary>
        ushort VersionNumber { get; }

        /// <summary>
        /// Internal Version Number
        /// </summary>
        ushort InternalVersionNumber { get; }

        /// <summary>
        /// Number of Piles (slaves)
        /// </summary>
        ushort NumberOfPiles { get; }
    }
}
