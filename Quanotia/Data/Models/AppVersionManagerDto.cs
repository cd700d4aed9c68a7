namespace Quanotia.Data.Models
{
    /// <summary>
    /// To hold the Application Version data managed by App Version Manager
    /// </summary>
    public class AppVersionManagerDto
    {
        /// <summary>
        /// Product (e.g. App)
        /// </summary>
        public string Product { get; set; }
        /// <summary>
        /// Version (e.g. 3.1.8)
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// ReleaseNotes (e.g.Release notes)
        /// </summary>
        public string ReleaseNotes { get; set; }
        /// <summary>
        /// Download URL (e.g. link to the setup.exe of the version)
        /// </summary>
        public string DownloadUrl { get; set; }
        /// <summary>
        /// Upgrade method (e.g. immediate/manual)
        /// </summary>
        public string UpgradeMethod { get; set; }
    }
}
