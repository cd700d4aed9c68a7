/*
 * Adapts the ES10 inverter reader to ES12 hardware: the constructor swaps three bands for their
 * ES12 layouts and registers four more, and the default settings are rewritten to point at the
 * swapped bands. The band names remapped in GetRawInverterDefaults are the same three overridden
 * in the constructor.
 */
namespace Quanotia.Bands.Inverter
{
	using Microsoft.Extensions.Configuration;
	using Quanotia.Bands.Inverter;

	using System.Collections.Generic;

    public class GoodweES12InverterReader : GoodweES10InverterReader
    {
        /// <summary>
        /// The public constructor uses the "ES12" hardware config name. The protected overload
        /// below lets a derived reader supply its own name and still get these band changes.
        /// </summary>
        public GoodweES12InverterReader(IInverterBridge inverterBridge) : this("ES12", inverterBridge) { }

        protected GoodweES12InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            // This runs after the base constructor, so it replaces the base reader's BandESC,
            // BandESF and BandESGridSafety with their ES12 layouts.
            OverrideBand<BandESC, BandESC12>();
            OverrideBand<BandESF, BandESF12>();
            OverrideBand<BandESGridSafety, BandESGridSafety12>();

            InverterBridge.SetupBand<BandESK>(false);
            InverterBridge.SetupBand<BandESL>(false);
            InverterBridge.SetupBand<BandESM>(false);
            InverterBridge.SetupBand<BandESN>(false);
        }

        public override Dictionary<string, Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSettingDesired> GetRawInverterDefaults()
        {
            Dictionary<string, Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSettingDesired> answer = base.GetRawInverterDefaults();

            Dictionary<string, Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSettingDesired> newAnswer =
                new Dictionary<string, Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSettingDesired>();
            foreach (KeyValuePair<string, Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSettingDesired> pair in answer)
            {
                Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSettingDesired thisOption;
                // Each base default names its band. Only the three overridden bands are remapped,
                // and every other entry passes through unchanged under its original key.
                switch (pair.Value.GetBandName())
                {
                    case "BandESC":
                        thisOption = pair.Value.WithDifferentBand("BandESC12");
                        break;
                    case "BandESF":
                        thisOption = pair.Value.WithDifferentBand("BandESF12");
                        break;
                    case "BandESGridSafety":
                        thisOption = pair.Value.WithDifferentBand("BandESGridSafety12");
                        break;
                    default:
                        thisOption = pair.Value;
                        break;
                }

                newAnswer.Add(pair.Key, thisOption);
            }

            // This entry is added after the loop, and Dictionary.Add throws if the base defaults
            // already contain this key. Its target names BandESC12, which exists only because of
            // the override in the constructor.
            newAnswer.Add("BatteryModePVCharge (0x05A8)", Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.ManagedInverterSetting.BuildInverterDefault(
                "BandESC12.BatteryModePVCharge", "1", Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.InverterSettingValueType.Numeric, Quanotia.Contracts.DeviceSettings.ManagedInverterSettings.InverterSettingExecutionType.Synchronised));

            return newAnswer;
        }
    }
}
