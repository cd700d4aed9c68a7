using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Quanotia.Contracts.Bluetooth;
using Quanotia.Utils;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Ble
{
    /// <summary>
    /// Extensions for the `IArbitraryReaderService`.
    /// </summary>
    public static class ArbitraryReaderExtensions
    {
        /// <summary>
        /// Reads data from the given source and returns it as a deserialized JSON string. The object to be
        /// returned must first be serialized as a JSON object.
        /// </summary>
        /// <remarks>
        /// If a transmission error occurs, the same message may be transmitted several times. An approach like
        /// message ID verification can be used to avoid any corruption in the property setup data, and reliably
        /// deserialize JSON objects.
        /// </remarks>
        /// <typeparam name="T">
        /// Type of object returned. This object should match the payload being transmitted from source.
        /// </typeparam>
        /// <param name="service">This IArbitraryReaderService instance.</param>
        /// <param name="targetEnum">Specifier of the payload that's being read.</param>
        /// <param name="cancellationToken">
        /// A cancellation token to use if the asynchonous process should be terminated early.
        /// </param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"/>
        public static async Task<T> ReliableReadAsync<T>(
            this IArbitraryReaderService service,
            ArbitraryReadTargetEnum targetEnum,
            CancellationToken cancellationToken = default)
        {
            // Checked up front because an extension method can be called on a null receiver
            // without an automatic null error.
            if (service == null)
                throw new ArgumentNullException(nameof(service));
            
            // Raw bytes from the reader are compressed UTF-8 JSON; they must be decompressed
            // before deserializing.
            var res = await service.ReliableReadAsync(targetEnum, cancellationToken).ConfigureAwait(false);

            string resultStr = BleByteEncoding.Decompress(res, Encoding.UTF8);

            var settings = Serialization.QuanotiaFormattedJsonSettings;
            // Uses the shared formatted settings so the payload's naming and converters match the
            // sender's; a mismatched T yields defaults or a deserialization error.
            return JsonConvert.DeserializeObject<T>(resultStr, settings);
        }
    }
}
