using System;

namespace Quanotia.Exceptions
{
    /// <summary>
    /// An operation refused because of the data it would act on, such as a product that already
    /// exists.
    /// </summary>
    public class RbInvalidOperationException : InvalidOperationException
    {
        public RbInvalidOperationException(string message) : base(message)
        {
        }
    }
}
