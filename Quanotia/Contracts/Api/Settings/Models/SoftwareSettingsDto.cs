/*
 * Carries the OS and watchdog software versions, each with the path to its binary. The constructor
 * keeps a rule: a version may only be given together with its path.
 */
using System;
using Quanotia.Utils;

namespace Quanotia.Contracts.Api.Settings.Models
{
    public class SoftwareSettingsDto
    {
        /// <summary>
        /// All arguments are optional, so new SoftwareSettingsDto() gives all nulls. A path without
        /// a version is accepted, but a version without a path throws ArgumentNullException that
        /// names the missing path. The setters are public, so the rule holds only at construction.
        /// </summary>
        public SoftwareSettingsDto(RossVersion osVersion = null, string osVersionBinPath = null, RossVersion watchDogVersion = null, string watchDogVersionBinPath = null)
        {
            if (osVersion != null && osVersionBinPath == null)
            {
                throw new ArgumentNullException(nameof(osVersionBinPath));
            }
            if (watchDogVersion != null && watchDogVersionBinPath == null)
            {
                throw new ArgumentNullException(nameof(watchDogVersionBinPath));
            }
            OsVersion = osVersion;
            OsVersionBinPath = osVersionBinPath;
            WatchDogVersion = watchDogVersion;
            WatchDogVersionBinPath = watchDogVersionBinPath;
        }

        public RossVersion OsVersion { get; set; }
        public string OsVersionBinPath { get; set; }
        public RossVersion WatchDogVersion { get; set; }
        public string WatchDogVersionBinPath { get; set; }
    }
}
