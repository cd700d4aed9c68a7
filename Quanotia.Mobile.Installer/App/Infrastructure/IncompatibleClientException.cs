/*
 * Signals that a device cannot work with this client, optionally carrying the device's protocol
 * version, its minimum accepted client version and its name. The message-only constructor leaves
 * these at zero and null.
 */
#nullable enable
using System;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    public class IncompatibleClientException : Exception
    {
        public IncompatibleClientException(string message) : base(message)
        {
        }

        public IncompatibleClientException(string message, int protocolVersion, int minimumClientVersionComptability, string deviceName) : this(message)
        {
            ProtocolVersion = protocolVersion;
            MinimumClientVersionComptability = minimumClientVersionComptability;
            DeviceName = deviceName;
        }

        public int ProtocolVersion { get; }
        public int MinimumClientVersionComptability { get; }
        public string DeviceName { get; }
    }
}
