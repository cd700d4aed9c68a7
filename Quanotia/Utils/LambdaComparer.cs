/*
 * Adapts delegates into an IEqualityComparer for LINQ and hashed collections, rejecting null
 * delegates at construction.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Utils
{
    public class LambdaComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> lambdaComparer;
        private readonly Func<T, int> lambdaHash;

        /// <summary>
        /// The default hash returns 0 for every item, so hashed lookups fall back to calling the
        /// equality lambda on each stored item. Supplying a hash consistent with equality avoids
        /// that.
        /// </summary>
        public LambdaComparer(Func<T, T, bool> lambdaComparer) :
            this(lambdaComparer, o => 0)
        {
        }

        public LambdaComparer(Func<T, T, bool> lambdaComparer, Func<T, int> lambdaHash)
        {
            if (lambdaComparer == null)
                throw new ArgumentNullException("lambdaComparer");
            if (lambdaHash == null)
                throw new ArgumentNullException("lambdaHash");

            this.lambdaComparer = lambdaComparer;
            this.lambdaHash = lambdaHash;
        }

        public bool Equals(T x, T y)
        {
            return lambdaComparer(x, y);
        }

        public int GetHashCode(T obj)
        {
            return lambdaHash(obj);
        }
    }
}
