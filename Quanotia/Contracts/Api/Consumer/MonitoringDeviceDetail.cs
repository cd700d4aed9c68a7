/*
 * Mutable set of one monitoring device's live readings: state of charge, grid, generation,
 * home-load and battery power, battery status and status flags.
 */
using System;

namespace Quanotia.Contracts.Api.Consumer
{
    public class MonitoringDeviceDetail
    {
        public bool HasIncorrectLoadAndSolarInfo { get; set; }

        public bool IsOfflineDevice { get; set; }

        public double SoC { get; set; }

        public double GridPower { get; set; }

        public double GenerationPower { get; set; }

        public double HomeLoadPower { get; set; }

        public string BatteryStatus { get; set; }

        public double BatteryPower { get; set; }

        /// <summary>
        /// Last-connection times appear both as strings and as nullable DateTime values, each set
        /// independently, so nothing keeps them in step.
        /// </summary>
        public string LastConnectionUTCTimeStr { get; set; }

        public string LastConnectionLocalTimeStr { get; set; }

        public DateTime? LastConnectionUTCTime { get; set; }

        public DateTime? LastConnectionLocalTime { get; set; }
    }
}
