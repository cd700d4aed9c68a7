/*
 * Builds a house-load energy node from a system status snapshot. Make reads the AC load readings
 * and hands them to Create, which converts and rounds them. It then wraps that single dynamic
 * entry with new static data. Reactive power and power factor are always passed as null.
 */
using System;
using System.Collections.Generic;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.SystemStatus;
using Quanotia.Public.Api.EnergyData;
using Quanotia.Units;

namespace Quanotia.Api.EnergyData
{
    public static   class HouseNodeFactory
    {
        public static IEnergyNode Make(SystemStatus systemStatus)
        {

            var energyNodeType = "HouseLoad";
            var staticData = new HouseNodeStaticData();
            // Always holds exactly one entry. A null status still yields one, stamped at the Unix
            // epoch with every reading null.
            var dynamicData = new List<EnergyNodeDynamicData>();

            // Make the dynamic data for the node
            //    - active power (P)
            //    - Reactive power (Q)
            //    - Voltage RMS (V)
            //    - current RMS (I)
            //    - powerFactor
            //    - frequency (F)
            dynamicData.Add(Create(
                systemStatus?.Date.ToUniversalTime() ?? new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                (Watt?)systemStatus?.ACLoad?.P,
                null,
                (Volt?)systemStatus?.ACLoad?.V,
                (Ampere?)systemStatus?.ACLoad?.I,
                null,
                (Frequency?)systemStatus?.ACLoad?.F));

            return new EnergyNode(energyNodeType, staticData, dynamicData, null);

        }

        /// <summary>
        /// Any argument may be null; each non-null value is rounded to three decimals, and a null
        /// stays null.
        /// </summary>
        internal static HouseDynamicData Create(
            System.DateTime timestampUtc,
            Watt? activeImportedPowerInstantaneousW, Watt? reactiveImportedPowerInstantaneousW,
            Volt? voltageInstantaneousV, Ampere? currentInstantaneousA,
            decimal? powerFactorInstantaneousMinus1to1, Frequency? frequencyInstantaneousHz)
        {
            // Converts watts to the Watt.Kilo scale with three decimals, so the result is read as
            // kilowatts.
            decimal? activeImportedPowerInstantaneousKw = activeImportedPowerInstantaneousW?.AsDecimal(Watt.Kilo, 3);
            decimal? reactiveImportedPowerInstantaneousKw = reactiveImportedPowerInstantaneousW?.AsDecimal(Watt.Kilo, 3);

            decimal? voltageV = voltageInstantaneousV?.AsDecimal(Volt.Unit, 3);
            decimal? currentA = currentInstantaneousA?.AsDecimal(Ampere.Unit, 3);
            // Math.Round on a decimal uses banker's rounding by default, so 0.9985 becomes 0.998,
            // not 0.999.
            decimal? powerFactorMinus1to1 = powerFactorInstantaneousMinus1to1 == null ? (decimal?)null : System.Math.Round(powerFactorInstantaneousMinus1to1.Value, 3);
            decimal? frequencyHz = frequencyInstantaneousHz?.AsDecimal(Frequency.Unit, 3);

            return new HouseDynamicData(timestampUtc, activeImportedPowerInstantaneousKw,
                reactiveImportedPowerInstantaneousKw, voltageV,
                currentA, powerFactorMinus1to1, frequencyHz);
        }
    }
}
