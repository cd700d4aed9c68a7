using System;
using System.Collections.Generic;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    /// <summary>
    /// It can be difficult to test a static method call, so to make life easier we provide a wrapper to test on
    /// thus making easier for us to test against AppCenter telemetry
    /// </summary>
    public interface IAppCenterWrapper
    {
        /// <summary>
        /// Properties are string-valued, so telemetry values must be turned into strings first.
        /// </summary>
        void TrackError(Exception exception,
            IDictionary<string, string> properties = null,
            params ErrorAttachmentLogDto[] attachments);

        /// <summary>
        /// Null properties sends the event with no properties.
        /// </summary>
        void TrackEvent(string name, IDictionary<string, string> properties = null);
    }
}
