/*
 * Passes the fixed hardware configuration name "ES3" and the given bridge straight to
 * GoodweESInverterReader.
 */
using Microsoft.Extensions.Logging;
using Quanotia.Bands.Inverter;

namespace Quanotia.Bands.Inverter
{
    public class GoodweES3InverterReader : GoodweESInverterReader
    {
        public GoodweES3InverterReader(IInverterBridge inverterBridge) : this("ES3", inverterBridge)
        {
        }

        /// <summary>
        /// Lets subclasses supply a different configuration name instead of "ES3".
        /// </summary>
        protected GoodweES3InverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
        }
    }
}
