/*
 * Reads ES10 inverters by reusing the ES9 reader under the "ES10" config name and also registering
 * the grid-status band with the bridge.
 */
using Quanotia.Contracts.Telemetry;
using Quanotia.Goodwe;

namespace Quanotia.Bands.Inverter
{
    public class GoodweES10InverterReader
        : GoodweES9InverterReader
    {
        public GoodweES10InverterReader(IInverterBridge inverterBridge)
            : this("ES10", inverterBridge) { }
        /// <summary>
        /// Protected so derived readers can supply their own config name and still get the extra
        /// band.
        /// </summary>
        protected GoodweES10InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) 
            : base(hardwareConfigName, inverterBridge)
        {
            InverterBridge.SetupBand<BandESGridStatus>(false);
        }
    }
}
