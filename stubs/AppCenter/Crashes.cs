// Stands in for Microsoft.AppCenter.Crashes: keeps every error report it is sent, with its
// properties and attachments, instead of uploading it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        private static readonly ConcurrentQueue<(Exception Exception, IDictionary<string, string> Properties, ErrorAttachmentLog[] Attachments)> Sent =
            new ConcurrentQueue<(Exception Exception, IDictionary<string, string> Properties, ErrorAttachmentLog[] Attachments)>();

        public static IReadOnlyCollection<(Exception Exception, IDictionary<string, string> Properties, ErrorAttachmentLog[] Attachments)> TrackedErrors =>
            Sent.ToArray();

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null,
            params ErrorAttachmentLog[] attachments)
        {
            Sent.Enqueue((exception, properties, attachments));
        }
    }

    public class ErrorAttachmentLog
    {
        public string FileName { get; private set; }

        public byte[] Data { get; private set; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName) =>
            AttachmentWithBinary(Encoding.UTF8.GetBytes(text), fileName, "text/plain");

        /// <summary>
        /// The content type is dropped here, unlike App Center, which keeps it on the attachment.
        /// </summary>
        public static ErrorAttachmentLog AttachmentWithBinary(byte[] data, string fileName, string contentType) =>
            new ErrorAttachmentLog { Data = data, FileName = fileName };
    }
}
