using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Services
{
    using Quanotia.Data.Models;
    using Quanotia.Dashboard;

    /// <summary>
    ///     The product meter data enumerator.
    /// </summary>
    public class ProductMeterDataEnumerator
    {
        /// <summary>
        /// The product and its meter list are kept so the enumerator can restart from the first
        /// reading.
        /// </summary>
        private readonly CsipProductWithMeterData productMeterData;

        // we can have time jitter between the clocks of each embedded device which in documented as nominaly +/- 10 minutes;
        // some early sites we observe an absolute epoch time different to each other by more than 10 minutes - wow!
        // the following was added for such sites and an estimation for some extra tolarance on matching epoch times!
        private readonly long acceptableTimeMatchAllowanceInSec;

        private long currentEpochTime;

        private IEnumerator<CsipMeterData> dataEnumerator;

        /// <summary>
        /// acceptableTimeMatchAllowanceInSec sets how far past a requested time a reading may start
        /// and still count as a match.
        /// </summary>
        public ProductMeterDataEnumerator(
            CsipProductWithMeterData productWithMeterData,
            long acceptableTimeMatchAllowanceInSec)
        {
            if (productWithMeterData == null) throw new ArgumentNullException(nameof(productWithMeterData));

            // A null meter list is rejected here so ordering it later cannot fail.
            if (productWithMeterData.CsipMeterData == null)
                throw new Exception("CsipProductWithMeterData.CsipMeterData must be populated.");

            this.productMeterData = productWithMeterData;
            this.acceptableTimeMatchAllowanceInSec = acceptableTimeMatchAllowanceInSec;

            this.ResetToFirstMeterDataPoint();
        }

        public CsipMeterData Current { get; private set; }

        public BaseAboutDevice BaseAboutDevice => this.productMeterData.BaseAboutDevice;

        /// <summary>
        /// Point the enumerator back to the first meter data
        /// </summary>
        public void ResetToFirstMeterDataPoint()
        {
            // Readings are walked in StartEpoch order; MoveToNextChartDataAfter only moves
            // forward, so unsorted input would skip matches.
            this.dataEnumerator = this.productMeterData.CsipMeterData.OrderBy(c => c.StartEpoch).GetEnumerator();
            this.dataEnumerator.MoveNext();

            this.Current = null;
            // Current stays null until the first MoveToNextChartDataAfter call.
            this.currentEpochTime = long.MaxValue;
        }

        /// <summary>
        /// Requested times must not decrease between calls, since readings already passed are never
        /// revisited. For example, with a 600 s allowance and a request at 1000, a reading starting
        /// at 1000 to 1600 matches and one at 1601 does not.
        /// </summary>
        public void MoveToNextChartDataAfter(long epochTime)
        {
            // On an empty meter list Current is null and this loop never runs.
            while (this.dataEnumerator.Current?.StartEpoch < epochTime)
            {
                // At the end of the list the enumerator's Current is left as it was, so later
                // calls keep testing the last reading.
                if (!this.dataEnumerator.MoveNext()) break; // finished enumeration
            }

            if (this.dataEnumerator.Current != null && this.dataEnumerator.Current.StartEpoch >= epochTime
                                                    && !(this.dataEnumerator.Current.StartEpoch
                                                         > epochTime + this.acceptableTimeMatchAllowanceInSec))
                this.Current = this.dataEnumerator.Current;
            else
                this.Current = null;

            this.currentEpochTime = epochTime;
        }

        /// <summary>
        /// True only when a reading matched the last requested time.
        /// </summary>
        public bool IsCurrentMeterDataOrLackOfValid()
        {
            if (this.Current == null) return false;

            return true;
        }
    }
}
