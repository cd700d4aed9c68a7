namespace Quanotia.Bands.Inverter
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Quanotia.Tools.BandGenerator", "1.0.0.0")]
    public class BandESLed : DataBackedBand
    {
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESLed() : 
            base(BandForge.GetMetadataFor<BandESLed>(), false)
        {
                
            }
            
        /// <summary>
        /// Generated constructor
        /// </summary>
        /// <param name="bytes"></param>
        public BandESLed(byte[] bytes) :
            base(bytes, BandForge.GetMetadataFor<BandESLed>())
        {
                
        }
        /// <summary>
        /// Generated constructor
        /// </summary>
        public BandESLed(string encodedBytes) :
            base(encodedBytes, BandForge.GetMetadataFor<BandESLed>())
        {
                
        }
    }
}
