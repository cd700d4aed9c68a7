using System;
namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    /// <summary>
    /// Device details required by the error log service
    /// </summary>
    public class DeviceDetailsProviderDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDetailsProviderDto"/> class.
        /// </summary>
        /// <param name="model">Device Model</param>
        /// <param name="version">Application Version Code</param>
        /// <param name="build">Application Build Code</param>
        /// <param name="appSessionId">Application Session Id</param>
        public DeviceDetailsProviderDto(string model, string version, string build, string appSessionId)
        {
            // Values are stored as given; null arguments are not rejected.
            Model = model;
            Version = version;
            Build = build;
            AppSessionId = appSessionId;
        }

        /// <summary>
        /// Current Device Model
        /// </summary>
        public string Model { get; }

        /// <summary>
        /// Current Application Version Code
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// Current Application Build Code
        /// </summary>
        public string Build { get; }
        
        /// <summary>
        /// Current Application Session
        /// </summary>
        public string AppSessionId { get; }
    }
}
