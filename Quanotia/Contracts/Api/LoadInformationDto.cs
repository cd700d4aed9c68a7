/*
 * Carries a snapshot of backup-load and house-load power, each possibly null, together with the
 * UTC time the information refers to.
 */
using System;
using Quanotia.Units;

namespace Quanotia.Contracts.Api
{
    public class LoadInformationDto
    {
        public LoadInformationDto(DateTime infoAgeUtc, Watt? backUpLoadPowerW, Watt? houseLoadPowerW)
        {
            InformationAgeUtc = infoAgeUtc;
            BackUpLoadPowerW = backUpLoadPowerW;
            HouseLoadPowerW = houseLoadPowerW;
        }

        /// <summary>
        /// Only this timestamp has a setter, so it can be restamped after construction while both
        /// power readings stay fixed.
        /// </summary>
        public DateTime InformationAgeUtc { get; set; }
        public Watt? BackUpLoadPowerW { get; }
        public Watt? HouseLoadPowerW { get; }
    }
}
