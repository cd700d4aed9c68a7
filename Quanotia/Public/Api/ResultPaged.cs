/*
 * One page of results with its paging numbers; the constructor stores them as given without
 * checking or computing them, and Data is kept as passed, not enumerated.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api
{
    public sealed class ResultPaged<T>
    {
        public ResultPaged(IEnumerable<T> data, int page, int pageSize, int pageCount, int totalCount)
        {
            Data = data;
            Page = page;
            PageSize = pageSize;
            PageCount = pageCount;
            TotalCount = totalCount;
        }

        public int Page { get; }

        public int PageSize { get; }

        public int PageCount { get; }

        public int TotalCount { get; }

        public IEnumerable<T> Data { get; }
    }
}
