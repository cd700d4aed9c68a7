/*
 * Wrappers for list responses. ResultMultiple2 holds one element per item, each holding either
 * data or an error, and every element yields an id from its data through IWithId or from its
 * error, so callers can match results to items.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api
{

    public sealed class ResultMultiple<T>
    {
        public ResultMultiple(List<T> data)
        {
            Data = data;
        }

        /// <summary>
        /// A null list counts as zero items instead of throwing.
        /// </summary>
        public int TotalCount => Data?.Count ?? 0;

        public List<T> Data { get; }
    }

    public sealed class ResultMultiple2<T, TId>
            where T : class, IWithId<TId>
            where TId : class
    {
        public ResultMultiple2(List<ResultMultipleElement2<T, TId>> data)
        {
            Data = data;
        }
        public int TotalCount => Data?.Count ?? 0;

        public List<ResultMultipleElement2<T, TId>> Data { get; }
    }

    public class ResultMultipleElementError2<TId>
                where TId : class
    {
        public ResultMultipleElementError2(TId id, string errorMsg)
        {
            Id = id;
            ErrorMsg = errorMsg;
        }

        public TId Id { get; }
        public string ErrorMsg { get; }
    }

    public class ResultMultipleElement2<T, TId>
        where T : class, IWithId<TId>
        where TId : class
    {
        /// <summary>
        /// Success follows from which constructor is used, and each constructor assigns only one of
        /// Data or Error.
        /// </summary>
        public ResultMultipleElement2(T data)
        {
            Success = true;
            Data = data;
        }

        public ResultMultipleElement2(ResultMultipleElementError2<TId> error)
        {
            Success = false;
            Error = error;
        }

        public bool Success { get; }
        public T Data { get; }
        public ResultMultipleElementError2<TId> Error { get; }

        public TId GetId()
        {
            // A successful element whose data has a null Id falls through to Error, which is null,
            // so this throws just like an element with neither.
            var result = Data?.Id ?? Error?.Id;
            if (result == null)
            {
                throw new System.Exception("Id missing");
            }
            return result;
        }
    }

    public class ResultMultipleElement<T>
    {
        public ResultMultipleElement(T data)
        {
            Data = data;
        }

        public ResultMultipleElement(string errorMsg)
        {
            ErrorMsg = errorMsg;
        }


        public T Data { get; }
        public string ErrorMsg { get; }
    }
}
