/*
 * Builds, during type initialisation, a read-only table of supported inverter configurations keyed
 * by name, plus a fallback for unsupported ones. Each entry goes through Ouija or Ems into
 * Settings. Settings turns an array of (model, rated watts) pairs and a Profile of feature flags
 * into a HardwareSettings holding one HardwareCapability per model and a default built from the
 * smallest rating. Capability derives every limit from the rating and profile and adds a battery
 * plate rating by model. Static initialisers run in text order, so the arrays and
 * BatteryPlateRatingsWh must stay above the members that read them.
 */
using System.Collections.Generic;
using System.Linq;
using Quanotia.Units;

namespace Quanotia.HardwareConfigurations
{
    /// <summary>
    /// The inverter configurations the readers are named for, keyed by configuration name. Goodwe
    /// generations on the Ouija board are told apart by ARM firmware version: the number in a name
    /// is the first version of that generation (ES12 covers ARM 12 and 13), and the last generation
    /// has no upper bound. A model's rating is the power in its model number, and its capabilities
    /// scale from that rating; the configuration default is its smallest model.
    /// </summary>
    public static class SupportedHardwareConfigurations
    {
        /// <summary>
        /// Given to every Ouija entry; Ems entries get address 0.
        /// </summary>
        private const byte OuijaAddress = 247;
        /// <summary>
        /// Source codes passed to HardwareSettings: all Ouija entries share one, while each Ems
        /// entry picks EmsSource or EmsProSource.
        /// </summary>
        private const string OuijaSource = "0002";
        private const string EmsProSource = "0001";
        private const string EmsSource = "0";

        /// <summary>
        /// Model and rated-watts pairs. Models must be unique within an array, because Settings
        /// keys a dictionary by model and ToDictionary throws on a duplicate. HardwareModel.None is
        /// listed too, at 4600 W.
        /// </summary>
        private static readonly (HardwareModel, int)[] SmartHybrid =
        {
            (HardwareModel.None, 4600), (HardwareModel.SH4600, 4600), (HardwareModel.SH5000, 5000), (HardwareModel.SH5000v2, 5000), (HardwareModel.SH5000_N, 5000),
        };

        private static readonly (HardwareModel, int)[] SmartThreePhase =
        {
            (HardwareModel.GW10K_ET, 10000), (HardwareModel.GW10K_BT, 10000), (HardwareModel.ST10000, 10000), (HardwareModel.GW10KL_ET, 10000),
            (HardwareModel.GW10KL_BT, 10000), (HardwareModel.GW10K_ET_N, 10000), (HardwareModel.ST10000_N, 10000), (HardwareModel.GW10KL_ET_N, 10000),
        };

        /// <summary>
        /// SB9600 and SB14200 are rated 5000 W here, like SB7200; their watt-hour sizes are kept in
        /// BatteryPlateRatingsWh instead.
        /// </summary>
        private static readonly (HardwareModel, int)[] SmartBattery =
        {
            (HardwareModel.SB7200, 5000), (HardwareModel.GW5000_BH, 5000), (HardwareModel.GW6000_BH, 6000), (HardwareModel.SB9600, 5000), (HardwareModel.SB14200, 5000),
        };

        private static readonly (HardwareModel, int)[] SmartInverter =
        {
            (HardwareModel.SI5000, 5000), (HardwareModel.SI6000, 6000), (HardwareModel.SI8000, 8000), (HardwareModel.SI10000, 10000),
            (HardwareModel.SI5000_N, 5000), (HardwareModel.SI6000_N, 6000), (HardwareModel.SI8000_N, 8000), (HardwareModel.SI10000_N, 10000),
        };

        private static readonly (HardwareModel, int)[] ThreePhaseGridTie = { (HardwareModel.RED_I3_T10, 10000), (HardwareModel.RED_I3_T15, 15000) };

        /// <summary>
        /// ESGen2 concatenates this array with Gen3EH1P, so these models also belong to ESG or
        /// EH1P.
        /// </summary>
        private static readonly (HardwareModel, int)[] Gen3Hybrid = { (HardwareModel.SH5000_G3, 5000), (HardwareModel.SH6000_G3, 6000) };

        private static readonly (HardwareModel, int)[] Gen3EH1P = { (HardwareModel.EH1P5K, 5000), (HardwareModel.EH1P6K, 6000) };

        /// <summary>
        /// Ratings run from 5000 to 30000 W, so the HVH3P default capability is built from 5000 W.
        /// </summary>
        private static readonly (HardwareModel, int)[] HighVoltageHybrid =
        {
            (HardwareModel.RED_H3_S5HV, 5000), (HardwareModel.RED_H3_S6HV, 6000), (HardwareModel.RED_H3_S8HV, 8000), (HardwareModel.RED_H3_S10HV, 10000),
            (HardwareModel.RED_H3_T10HV, 10000), (HardwareModel.RED_H3_T15HV, 15000), (HardwareModel.RED_H3_T20HV, 20000), (HardwareModel.RED_H3_T30HV, 30000),
        };

        /// <summary>
        /// The plate ratings of the smart batteries are the watt-hours in their model numbers; the
        /// GW BH models are shown as SB7200.
        /// </summary>
        private static readonly Dictionary<HardwareModel, int> BatteryPlateRatingsWh = new Dictionary<HardwareModel, int>
        {
            { HardwareModel.SB7200, 7200 }, { HardwareModel.GW5000_BH, 7200 }, { HardwareModel.GW6000_BH, 7200 }, { HardwareModel.SB9600, 9600 }, { HardwareModel.SB14200, 14200 },
        };

        /// <summary>
        /// Fallback for unknown models. A zero rating and an empty Profile give zero power and
        /// current limits with every feature off. The ARM range is 0 to 65535, no per-model
        /// capabilities are given, and the fifth argument is false where every table entry passes
        /// true.
        /// </summary>
        public static HardwareSettings UnsupportedInverterConfiguration { get; } = new HardwareSettings(
            "Unsupported", HardwareType.Inverter, HardwareFamily.Unknown, new[] { HardwareModel.Unknown, HardwareModel.Unsupported },
            false, 0, ushort.MaxValue, 0, null, Capability(0, new Profile()), null);

        /// <summary>
        /// Table order matters: lookups that match several configurations take the first.
        /// </summary>
        public static IReadOnlyDictionary<string, HardwareSettings> Current { get; } = new[]
        {
            Ouija("ES", HardwareFamily.Inverter_Goodwe_ES, 0, 2, SmartHybrid, LowVoltageHybrid(false)),
            Ouija("ES3", HardwareFamily.Inverter_Goodwe_ES, 3, 8, SmartHybrid, LowVoltageHybrid(false)),
            Ouija("ES9", HardwareFamily.Inverter_Goodwe_ES, 9, 9, SmartHybrid, LowVoltageHybrid(false)),
            Ouija("ES10", HardwareFamily.Inverter_Goodwe_ES, 10, 11, SmartHybrid, LowVoltageHybrid(false)),
            Ouija("ES12", HardwareFamily.Inverter_Goodwe_ES, 12, 13, SmartHybrid, LowVoltageHybrid(false)),
            Ouija("ES14", HardwareFamily.Inverter_Goodwe_ES, 14, ushort.MaxValue, SmartHybrid, LowVoltageHybrid(false)),
            Ouija("ET", HardwareFamily.Inverter_Goodwe_ET, 0, 13, SmartThreePhase, LowVoltageHybrid(true)),
            Ouija("ET14", HardwareFamily.Inverter_Goodwe_ET, 14, 18, SmartThreePhase, LowVoltageHybrid(true)),
            Ouija("ET19", HardwareFamily.Inverter_Goodwe_ET, 19, ushort.MaxValue, SmartThreePhase, LowVoltageHybrid(true)),
            Ouija("BH", HardwareFamily.Inverter_Goodwe_BH, 0, 13, SmartBattery, AcCoupledBattery()),
            Ouija("BH14", HardwareFamily.Inverter_Goodwe_BH, 14, 18, SmartBattery, AcCoupledBattery()),
            Ouija("BH19", HardwareFamily.Inverter_Goodwe_BH, 19, ushort.MaxValue, SmartBattery, AcCoupledBattery()),
            Ems("SG", HardwareFamily.Inverter_Senergy_SG, EmsSource, SmartInverter, GridTie(false)),
            Ems("TGT", HardwareFamily.Inverter_Senergy_SG, EmsSource, ThreePhaseGridTie, GridTie(true)),
            Ems("ESG", HardwareFamily.Inverter_Goodwe_ES, EmsProSource, Gen3Hybrid, Gen3(false, 100)),
            Ems("EH1P", HardwareFamily.Inverter_Goodwe_ES, EmsProSource, Gen3EH1P, Gen3(false, 100)),
            Ems("HVH3P", HardwareFamily.Inverter_Goodwe_ET, EmsProSource, HighVoltageHybrid, Gen3(true, 25)),
            Ems("ESGen2", HardwareFamily.Inverter_Goodwe_ES, EmsProSource, Gen3Hybrid.Concat(Gen3EH1P).ToArray(), Gen3(false, 100)),
        }.ToDictionary(h => h.ConfigurationName) as IReadOnlyDictionary<string, HardwareSettings>;

        /// <summary>
        /// Low-voltage hybrids: connected PV, third-party inverter, up to 8 batteries at 100 A,
        /// AS2015 and AS2020, but neither AS2020Amd2024 nor site limits.
        /// </summary>
        private static Profile LowVoltageHybrid(bool threePhase) => new Profile
        {
            ThreePhase = threePhase, ConnectedPV = true, ThirdPartyInverter = true, MaxBatteryCount = 8, MaxCurrentA = 100, AS2015 = true, AS2020 = true,
        };

        /// <summary>
        /// No connected PV here, and MinBatteryCount 1 makes at least one battery part of the
        /// capability.
        /// </summary>
        private static Profile AcCoupledBattery() => new Profile
        {
            ThirdPartyInverter = true, MinBatteryCount = 1, MaxBatteryCount = 8, MaxCurrentA = 100, AS2015 = true, AS2020 = true,
        };

        /// <summary>
        /// NoBattery makes Capability zero the battery count, battery power and current, so
        /// MaxCurrentA is left unset.
        /// </summary>
        private static Profile GridTie(bool threePhase) => new Profile
        {
            ThreePhase = threePhase, ConnectedPV = true, AS2015 = true, AS2020 = true, NoBattery = true,
        };

        /// <summary>
        /// Among the four profile builders, this is the only one with AS2020Amd2024 and SiteLimits
        /// and the only one without AS2015. Current is 100 A for the ES-family entries and 25 A for
        /// HVH3P.
        /// </summary>
        private static Profile Gen3(bool threePhase, int maxCurrentA) => new Profile
        {
            ThreePhase = threePhase, ConnectedPV = true, ThirdPartyInverter = true, MaxBatteryCount = 8, MaxCurrentA = maxCurrentA,
            AS2020 = true, AS2020Amd2024 = true, SiteLimits = true,
        };

        /// <summary>
        /// Ouija entries carry the ARM firmware range that picks their generation, plus the fixed
        /// Ouija address and source.
        /// </summary>
        private static HardwareSettings Ouija(string name, HardwareFamily family, ushort minArm, ushort maxArm, (HardwareModel, int)[] models, Profile profile)
            => Settings(name, family, minArm, maxArm, OuijaAddress, OuijaSource, models, profile);

        /// <summary>
        /// Ems entries are not split by firmware: they accept ARM 0 to 65535, with address 0.
        /// </summary>
        private static HardwareSettings Ems(string name, HardwareFamily family, string source, (HardwareModel, int)[] models, Profile profile)
            => Settings(name, family, 0, ushort.MaxValue, 0, source, models, profile);

        private static HardwareSettings Settings(string name, HardwareFamily family, ushort minArm, ushort maxArm, byte address, string source, (HardwareModel Model, int RatedW)[] models, Profile profile)
        {
            // Example: SmartInverter yields eight entries, from SI5000 at 5000 W up to SI10000_N
            // at 10000 W, each with limits from its own rating.
            var capabilities = models.ToDictionary(m => m.Model, m => Capability(m.RatedW, profile, m.Model));
            // The default capability uses the smallest rating and no model, so it never gets a
            // plate rating; for SmartBattery that is 5000 W with a null plate rating.
            return new HardwareSettings(name, HardwareType.Inverter, family, models.Select(m => m.Model).ToArray(), true, minArm, maxArm, address, source,
                Capability(models.Min(m => m.RatedW), profile), capabilities);
        }

        /// <summary>
        /// Every power limit runs from zero to the rating. Power factor reaches 0.8 either way, the
        /// range the Goodwe power-factor codes hold, and the SoC floor is the 10% the battery
        /// limits give.
        /// </summary>
        private static HardwareCapability Capability(int ratedW, Profile profile, HardwareModel model = HardwareModel.Unknown)
        {
            // Example, 5000 W with Gen3(false, 100): power and battery power are 5000 W, current
            // is 100 A and apparent power is 5000 VA. With GridTie, the battery power and current
            // drop to zero.
            var power = ratedW * Watt.Unit;
            var batteryPower = profile.NoBattery ? Watt.Zero : power;
            var current = (profile.NoBattery ? 0 : profile.MaxCurrentA) * Ampere.Unit;
            var apparent = ratedW * VoltAmps.Unit;
            // Only the five smart-battery models have a plate rating; every other model, Unknown
            // included, gives null.
            int? plateRatingWh = BatteryPlateRatingsWh.TryGetValue(model, out var wh) ? wh : null;
            // Arguments are positional and many share a unit type, so their order must match the
            // HardwareCapability constructor exactly; the battery count becomes 0 under NoBattery.
            return new HardwareCapability(
                Watt.Zero, power, power, power, Watt.Zero, power, Watt.Zero, power,
                VoltAmps.Zero, apparent, VoltAmps.Zero, apparent, 0.8m, 0.8m,
                null, null, null, null, null, null,
                profile.MinBatteryCount, profile.NoBattery ? 0 : profile.MaxBatteryCount, Watt.Zero, power, Watt.Zero, batteryPower, Watt.Zero, batteryPower,
                Watt.Zero, power, Ampere.Zero, current, Ampere.Zero, current,
                10, 100, 10, 100,
                profile.ThreePhase, profile.ConnectedPV, profile.ThirdPartyInverter, profile.AS2015, profile.AS2020, profile.AS2020Amd2024, profile.SiteLimits,
                false, plateRatingWh, false);
        }

        /// <summary>
        /// Feature flags for a family of configurations, set once through init; a new Profile has
        /// every flag false and every count zero.
        /// </summary>
        private class Profile
        {
            public bool ThreePhase { get; init; }
            public bool ConnectedPV { get; init; }
            public bool ThirdPartyInverter { get; init; }
            public bool NoBattery { get; init; }
            public int MinBatteryCount { get; init; }
            public int MaxBatteryCount { get; init; }
            public int MaxCurrentA { get; init; }
            public bool AS2015 { get; init; }
            public bool AS2020 { get; init; }
            public bool AS2020Amd2024 { get; init; }
            public bool SiteLimits { get; init; }
        }
    }
}
