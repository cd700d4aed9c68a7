/*
 * Immutable snapshot of system status: the battery state of charge as a fraction, five power
 * readings in Watt, and four ages for bands B to E. Battery, grid, solar, AC load and backup load
 * each have their own Watt reading. Unlike the grid and inverter DTOs, no value here is nullable,
 * so every reading must be supplied.
 */
using Quanotia.Units;
using NodaTime;

namespace Quanotia.Contracts.Bluetooth
{
    public class InstallerAppSystemStatusDto
    {
        public InstallerAppSystemStatusDto(decimal batterySoC0to1,
                                           Watt battery,
                                           Watt grid,
                                           Watt solar,
                                           Watt acLoad,
                                           Watt backupLoad,
                                           Duration bandBAge,
                                           Duration bandCAge,
                                           Duration bandDAge,
                                           Duration bandEAge)
        {
            // Stored as given with no check on the 0 to 1 range, so callers convert a percentage
            // first, for example 50% as 0.50.
            BatterySoC0to1 = batterySoC0to1;
            Battery = battery;
            Grid = grid;
            Solar = solar;
            AcLoad = acLoad;
            BackupLoad = backupLoad;
            BandBAge = bandBAge;
            BandCAge = bandCAge;
            BandDAge = bandDAge;
            BandEAge = bandEAge;
        }

        /// <summary>
        /// Battery State of Charge between 0. and 1., where 0.50 = 50%.
        /// </summary>
        public decimal BatterySoC0to1 { get; }
        public Watt Battery { get; }
        public Watt Grid { get; }
        public Watt Solar { get; }
        public Watt AcLoad { get; }
        public Watt BackupLoad { get; }
        public Duration BandBAge { get; }
        public Duration BandCAge { get; }
        public Duration BandDAge { get; }
        public Duration BandEAge { get; }
    }
}
