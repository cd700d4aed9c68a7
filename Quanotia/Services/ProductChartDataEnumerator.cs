using Quanotia.Data.Models;
using Quanotia.Dashboard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotia.Services
{
    /// <summary>
    /// Iterates over a ProductWithChartData's ChartData list in epoch order, matching chart data points
    /// to requested timestamps within an allowed time window.
    /// </summary>
    public class ProductChartDataEnumerator
    {
        private ProductWithChartData productChartData { get; set; }
        private long acceptableTimeMatchAllowanceInSec;
        private long currentEpochTime;
        private IEnumerator<ChartDataPoint> dataEnumerator;

        public ChartDataPoint Current { get; private set; }
        public BaseAboutDevice BaseAboutDevice
        {
            get
            {
                return productChartData.BaseAboutDevice;
            }
        }

        public ProductChartDataEnumerator(ProductWithChartData productWithChartData, long acceptableTimeMatchAllowanceInSec)
        {
            if (productWithChartData == null)
            {
                // The string goes in as the exception's parameter name.
                throw new ArgumentNullException($"{nameof(productWithChartData)}");
            }
            if (productWithChartData.ChartData == null)
            {
                throw new Exception($"ProductWithChartData.ChartData must be populated.");
            }

            this.productChartData = productWithChartData;
            this.acceptableTimeMatchAllowanceInSec = acceptableTimeMatchAllowanceInSec;
            ResetToFirstChartDataPoint();
        }

        public void ResetToFirstChartDataPoint()
        {
            // need to order by Epoch, just in case.
            dataEnumerator = productChartData.ChartData.OrderBy(c => c.Epoch).GetEnumerator();
            // The first MoveNext primes the enumerator. For an empty list Current stays null, so
            // every later call to MoveToNextChartDataAfter leaves Current null.
            dataEnumerator.MoveNext();
            Current = null;
            // With long.MaxValue, IsCurrentChartDataOrLackOfValid returns false until the first
            // move, because no installation epoch can exceed it.
            currentEpochTime = long.MaxValue;
        }


        /// <summary>
        /// Moves to the first chart data point at or after the provided epochTime.  Current is set to
        /// that point if it lies within the acceptableTimeMatchAllowanceInSec window, otherwise to null.
        /// </summary>
        public void MoveToNextChartDataAfter(long epochTime)
        {

            // Move through the enumerator until the epoch datetime is >= the provided epoch datetime
            while (dataEnumerator.Current?.Epoch < epochTime)
            {
                // Past the end, the range check below yields null whether the enumerator still
                // reports the last point or reports null.
                if (dataEnumerator.MoveNext() == false)
                {
                    break;  // end of the API data.
                }
            }

            // No more data, or beyond our matching window: set null flag
            if (! (dataEnumerator.Current != null &&
                dataEnumerator.Current.Epoch >= epochTime &&
                dataEnumerator.Current.Epoch <= (epochTime + acceptableTimeMatchAllowanceInSec)))
            {
                Current = null;
            }
            else // we successfully matched within the max acceptableTimeMatchAllowanceInSec bounding window.
            {
                Current = dataEnumerator.Current;
            }

            // The enumerator only moves forward, so an earlier epochTime cannot revisit passed
            // points without a reset. With a window of 300 and points at 100, 400 and 1000, a
            // request for 50 matches 100 and one for 200 matches 400; one for 600 gives null but
            // stays at 1000 for the next call.
            currentEpochTime = epochTime;
        }

        /// <summary>
        /// True when there is a current chart data point, or when the requested time is before the
        /// installation date.
        /// </summary>
        public bool IsCurrentChartDataOrLackOfValid()
        {
            // Current == null represents no match within matching window
            if (Current != null || productChartData.InstallationDateEpoch > currentEpochTime)
            {
                // A requested time before the installation date counts as valid, because no data
                // is expected for it yet.
                return true;
            }

            return false;
        }
    }
}
