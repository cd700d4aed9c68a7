using System;
using System.Linq;
using System.Threading.Tasks;

namespace Quanotia.Utils
{
    public static class ExceptionEx
    {
        /// <summary>
        /// Cancellation HRESULT compared directly, for exceptions of other types that carry it.
        /// </summary>
        const int HResultCancel = unchecked((int)0x800703E3);

        /// <summary>
        /// Treats cancellation, timeouts and that HRESULT as a cancel, unwrapping aggregates
        /// through their first inner exception only.
        /// </summary>
        public static bool IsTaskCancel(this Exception ex)
        {
            return ex is TaskCanceledException ||
                ex is OperationCanceledException ||
                ex is TimeoutException ||
                ex.HResult == HResultCancel ||
                ex is AggregateException ae && ae.InnerException.IsTaskCancel();
        }

        /// <summary>
        /// Out of memory and type load failures count as fatal, and so does an aggregate holding
        /// any fatal inner exception at any depth.
        /// </summary>
        public static bool IsFatal(this Exception ex)
        {
            if (ex is System.OutOfMemoryException)
            {
                // A dreaded OOM exception just occured. Lets not continue working anymore,
                // and let the system crash on us.
                return true;
            }

            if (ex is System.TypeLoadException)
            {
                // A type just failed to load. Since its a fundamental development error in the application, lets just let the system crash on us.
                return true;
            }

            // now lets check the Aggregrate Exception Structures
            if (ex is System.AggregateException aex && aex.InnerExceptions.Any(x => x.IsFatal()))
            {
                return true;
            }

            return false;
        }
    }
}
