// Stands in for Microsoft.AppCenter.Analytics: keeps every event it is sent, in order, instead of
// uploading it.
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        private static readonly ConcurrentQueue<(string Name, IDictionary<string, string> Properties)> Sent =
            new ConcurrentQueue<(string Name, IDictionary<string, string> Properties)>();

        public static IReadOnlyCollection<(string Name, IDictionary<string, string> Properties)> TrackedEvents =>
            Sent.ToArray();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Sent.Enqueue((name, properties));
        }
    }
}
