/*
 * Extends ILogger with shared default properties, enrichers that add entries to a property
 * dictionary, and calls that track events, exceptions and timed tasks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    public interface IAppCenterTelemetryLogger : ILogger
    {
        IDictionary<string, object> DefaultProperties { get; }

        ICollection<ITelemetryEnricher> Enrichers { get; }

        /// <summary>
        /// Extra properties are passed as name/value tuples, so callers can supply none or any
        /// number.
        /// </summary>
        void TrackEvent(string name, params (string, object)[] properties);
        void TrackException(Exception ex, params (string, object)[] properties);
        void TrackTask(string name, TimeSpan duration, params (string, object)[] properties);
    }

    public interface ITelemetryEnricher
    {
        void Enrich(IDictionary<string, object> properties);
    }

}
