/*
 * Load reading split into backup and house power, with their sum computed on demand.
 */
using NodaTime;
using Quanotia.Units;

namespace Quanotia.Mobile.Installer.Contracts
{
    public class LiveLoadInfoDto : LiveInfoDto
    {
        public LiveLoadInfoDto(Instant timeSent, Watt backUpLoadPowerW, Watt houseLoadPowerW) : base(timeSent)
        {
            BackUpLoadPowerW = backUpLoadPowerW;
            this.HouseLoadPowerW = houseLoadPowerW;
        }

        public Watt BackUpLoadPowerW { get; }
        public Watt HouseLoadPowerW { get; }
        /// <summary>
        /// Recomputed on each read, e.g. 300 W backup plus 1200 W house gives 1500 W.
        /// </summary>
        public Watt TotalLoadPowerW => BackUpLoadPowerW + HouseLoadPowerW;
    }
}
