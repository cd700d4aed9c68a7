using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    /// <summary>
    /// T is the desired-side type that GetDifferences compares against; the version and id tie
    /// these reported values to one desired revision.
    /// </summary>
    public interface IWithCorrespondingDesired<T>
    {
        /// <summary>
        /// Stores the version number of the corresponding desired
        /// field.  Where the version number is the Rdt.Version field.
        /// </summary>
        long VersionOfCorrespondingDesired { get; set; }

        /// <summary>
        /// Stores the id of the RdtDto which corresponded to these values.
        /// </summary>
        string IdOfCorrespondingDesired { get; set; }

        /// <summary>
        /// Gets a list of differences between this instance and the given RbtDto instance.
        /// </summary>
        IEnumerable<ConfigurationDifference> GetDifferences(T desired);
    }
}
