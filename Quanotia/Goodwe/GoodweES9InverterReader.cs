/*
 * Builds a reader for one inverter hardware config on the shared base reader, then registers the
 * grid-safety and LED bands with the inverter bridge once the base constructor has set it up.
 */
using Quanotia.Bands.Inverter;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Contracts.DeviceSettings.ManagedInverterSettings;
using Quanotia.Contracts.Telemetry;
using Quanotia.Contracts.Telemetry.Enums;
using FeatureToggle;
using Quanotia.Bands;
using Quanotia.Contracts;
using TimeZoneConverter;

namespace Quanotia.Goodwe
{
    public class GoodweES9InverterReader : GoodweESInverterReader
    {
        public GoodweES9InverterReader(IInverterBridge inverterBridge) : this("ES9", inverterBridge) { }

        /// <summary>
        /// Protected, so a derived reader can pass its own hardware config name and still get these
        /// band registrations.
        /// </summary>
        protected GoodweES9InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            InverterBridge.SetupBand<BandESGridSafety>(false);
            InverterBridge.SetupBand<BandESLed>(true);
        }

    }

}
