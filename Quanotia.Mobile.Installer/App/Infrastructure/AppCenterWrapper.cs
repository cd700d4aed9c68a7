/*
 * Thin adapter from IAppCenterWrapper onto the static App Center Analytics and Crashes APIs, which
 * converts attachment DTOs into the SDK's ErrorAttachmentLog type.
 */
namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.AppCenter.Analytics;
    using Microsoft.AppCenter.Crashes;

    /// <summary>
    ///     <see cref="IAppCenterWrapper" />
    /// </summary>
    public class AppCenterWrapper : IAppCenterWrapper
    {
        /// <inheritdoc cref="IAppCenterWrapper.TrackEvent" />
        public void TrackEvent(string name, IDictionary<string, string>? properties = null)
        {
            Analytics.TrackEvent(name, properties);
        }

        /// <inheritdoc cref="IAppCenterWrapper.TrackError" />
        public void TrackError(
            System.Exception exception,
            IDictionary<string, string>? properties = null,
            params ErrorAttachmentLogDto[] attachments)
        {
            // Attachments are mapped on every call; when no attachments are passed, the params
            // array is empty and so is the mapped array.
            Crashes.TrackError(exception, properties, attachments.Select(Map).ToArray());
        }

        /// <summary>
        ///     Maps an instance of <see cref="ErrorAttachmentLogDto"/> to an instance of <see cref="ErrorAttachmentLog"/>.
        /// </summary>
        private ErrorAttachmentLog Map(ErrorAttachmentLogDto attachment)
        {
            // Binary data takes precedence: if Data is set, any Text on the same DTO is ignored.
            if (attachment.Data != null)
                return ErrorAttachmentLog.AttachmentWithBinary(attachment.Data, attachment.FileName, attachment.ContentType);
            else
                return ErrorAttachmentLog.AttachmentWithText(attachment.Text, attachment.FileName);
        }
    }
}
