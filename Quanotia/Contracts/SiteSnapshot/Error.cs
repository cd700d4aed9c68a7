/*
 * Immutable code-and-description pair exposed through IError; the constructor stores both values
 * as passed, with no checks.
 */
using Newtonsoft.Json;
using Quanotia.Contracts.SiteSnapshot;
using Quanotia.Units;

namespace Quanotia.Contracts.SiteSnapshot
{
    public class Error : IError
    {
        public Error(int code, string description)
        {
            Code = code;
            Description = description;
        }

        public int Code { get; }
        public string Description { get; }
    }
}
