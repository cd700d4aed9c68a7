/*
 * Navigation data attached to a time-travel result: a latest entry, a permalink, and dictionaries
 * of back and forward entries.
 */
using System.Collections.Generic;

namespace Quanotia.Public.Api
{
    public class TimeTravelMetadata
    {
        public TimeTravelMetadata(
            string latest,
            string permalink,
            Dictionary<string, string> back,
            Dictionary<string, string> forward)
        {
            Latest = latest;
            Permalink = permalink;
            Back = back;
            Forward = forward;
        }

        public string Latest { get; }

        /// <summary>
        /// The only settable member, so Permalink can be replaced after construction while the rest
        /// stay fixed.
        /// </summary>
        public string Permalink { get; set; }

        public Dictionary<string, string> Back { get; }

        public Dictionary<string, string> Forward { get; }
    }
}
