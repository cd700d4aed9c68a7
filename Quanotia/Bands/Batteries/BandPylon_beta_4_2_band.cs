using Quanotia.Contracts;
using Quanotia.Contracts.Batteries.PylonLV;
using Quanotia.Units;

namespace Quanotia.Bands.Batteries
{
    /// <summary>
    /// One instance describes a single pack, picked out by PackIndex.
    /// </summary>
    public interface IBandPylon42 : IBand
    {
        /// <summary>
        /// Pack Status
        /// </summary>
        PylonInfoFlagState Status { get; }

        /// <summary>
        /// The index of the pack.
        /// </summary>
        int PackIndex { get; }

        /// <summary>
        /// CellVoltage array
        /// Block Cell Voltage gage: 0.1V
        /// </summary>
        Volt[] CellVoltages { get; }

        /// <summary>
        /// Temperature array
        /// Block Temperature gage: 0.1
        /// </summary>
        Kelvin[] TempReadings { get; }

        /// <summary>
        /// Charge current or discharge current.
        /// Unit  A Gage 0.02A 
        /// </summary>
        Ampere PackCurrent { get; }

        /// <summary>
        /// Charge voltage or discharge voltage.
        /// Unit 1V Gage 0.1v
        /// </summary>
        Volt PackVoltage { get; }

        /// <summary>
        /// Power
        /// </summary>
        /// <remarks>
        /// Is implied as a scaled product in the WiKi
        /// </remarks>
        Watt PackPower { get; }

        /// <summary>
        /// Pack 1 User Define
        /// </summary>
        PylonUserDefined UserDefined { get; }

        /// <summary>
        /// Capacity remains
        /// Cluster capacity,  unit Ah
        /// </summary>
        Capacity PackRemains { get; }

        /// <summary>
        /// Rate Capacity
        /// Battery Capacity,   unit Ah.
        /// </summary>
        Capacity PackTotal { get; }

        /// <summary>
        /// Cycle Times
        /// Cycle Times, Unit 1
        /// </summary>
        /// <remarks>
        /// int doc says this is ushort
        /// </remarks>
        ushort Cycle { get; }
    }

    /// <summary>
    /// Lets callers read the pack index without needing the full band.
    /// </summary>
    public interface IBandPylonPackIndex
    {
        /// <summary>
        /// The index of the pack.
        /// </summary>
        int PackIndex { get; }
    }
}
