/*
 * Applies a query filter only when a condition holds and otherwise returns the source unchanged,
 * so optional filters can be chained.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Quanotia
{
    public static class LinqSearchExtensions
    {
        public static IQueryable<TSource> WhereIf<TSource>(this IQueryable<TSource> source,
            bool condition,
            Expression<Func<TSource, bool>> predicate)
            where TSource : class => condition ? source.Where(predicate) : source;
    }
}
