namespace Quanotia.Bands.Inverter
{
    /// <summary>
    /// Reuses the SG reader's logic and switches off the SG meter and analytics bands listed below,
    /// so a TGT inverter never polls them.
    /// </summary>
    public class TGTInverterReader : SGInverterReader
    {
        public TGTInverterReader(IInverterBridge inverterBridge) : this("TGT", inverterBridge)
        {
        }

        /// <summary>
        /// this is an ugly constructor used as a way of enabling inheritance.
        /// the real config of the inverter is handled by screwing around with the hardwareConfigName
        /// and the bands that the inverter uses, so that they can be either extended or excluded.
        /// this constructor is not expected to be used by anyone except for subclasses of this class
        /// </summary>
        /// <param name="hardwareConfigName"></param>
        /// <param name="inverterBridge"></param>
        protected TGTInverterReader(string hardwareConfigName, IInverterBridge inverterBridge) : base(hardwareConfigName, inverterBridge)
        {
            // Each call disables one SG band. A subclass that needs one of them back has to set it
            // up again after this base constructor has run.
            InverterBridge.SetupBand<BandSGMeterData3P>(false);
            InverterBridge.SetupBand<BandSGMeterWindowed3P>(false);
            InverterBridge.SetupBand<BandSGMeterEnergy3P>(false);
            InverterBridge.SetupBand<BandSGMeterInformation3P>(false);
            InverterBridge.SetupBand<BandSGInverterAnalytics3P>(false);
            InverterBridge.SetupBand<BandSGMeterControl>(false);

        }
    }
}
