using System.Collections.Generic;
using Quanotia.Dashboard;

namespace Quanotia.Data.Models
{
    /// <summary>
    /// Product with collated CSIP meter data.
    /// </summary>
    public class CsipProductWithMeterData
    {
        /// <summary>
        /// Creates a new instance of CsipProductWithMeterData
        /// </summary>
        /// <param name="baseAboutDevice"></param>
        public CsipProductWithMeterData(BaseAboutDevice baseAboutDevice)
        {
            BaseAboutDevice = baseAboutDevice;
            CsipMeterData = new List<CsipMeterData>();
        }

        /// <summary>
        /// Basic metadata about the product.
        /// </summary>
        public BaseAboutDevice BaseAboutDevice { get; set; }

        /// <summary>
        /// All meter data collected over the nominated period.
        /// </summary>
        public List<CsipMeterData> CsipMeterData { get; }
    }
}
