using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Quanotia.Bands;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    /// <summary>
    /// Reads bands that are backed by data files.
    /// </summary>
    public interface IBandReaderService
    {
        /// <summary>
        /// Returns a list of file names of all the pre-configured bands available for reading
        /// </summary>
        Task<IEnumerable<string>> GetAvailableBands(CancellationToken cancellationToken = default);

        /// <summary>
        /// Loads, and makes available the provided data backesd band, ready for read operations
        /// </summary>
        Task<T> GetBand<T>(CancellationToken cancellationToken = default) where T : DataBackedBand, new();

        /// <summary>
        /// Gets a frame positioned over that last data frame for the destination type
        /// </summary>
        Task<IDataFrame<T>> GetFrame<T>(CancellationToken cancellationToken = default) where T : DataBackedBand, new();
    }
}
