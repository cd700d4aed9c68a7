/*
 * Sends telemetry events and exceptions to App Center through IAppCenterWrapper, and mirrors each
 * one as a trace entry on an inner logger. Every tracking call first merges the caller's
 * properties with DefaultProperties, then passes the result through each enricher in list order.
 * Values are turned into strings before they reach App Center. TrackTask adds timing properties
 * and routes through the dictionary form of TrackEvent, while TrackException moves long values
 * into text attachments. The ILogger members forward to the inner logger, and Log wraps each entry
 * in a scope that holds the merged defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;
using Quanotia.Extensions;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace Quanotia.Mobile.Installer.App.Infrastructure
{
    /// <summary>
    /// <see cref="IAppCenterTelemetryLogger"/>
    /// </summary>
    [PublicAPI]
    public class AppCenterTelemetryLogger : IAppCenterTelemetryLogger, ILogger
    {
        private readonly IAppCenterWrapper appCenter;
        private readonly ILogger<AppCenterTelemetryLogger> logger;

        /// <summary>
        /// <see cref="IAppCenterTelemetryLogger.Enrichers"/>
        /// </summary>
        public ICollection<ITelemetryEnricher> Enrichers { get; }

        /// <summary>
        /// <see cref="IAppCenterTelemetryLogger.DefaultProperties"/>
        /// </summary>
        public IDictionary<string, object> DefaultProperties { get; } = new Dictionary<string, object>();

        public AppCenterTelemetryLogger(
            IAppCenterWrapper appCenter,
            ILogger<AppCenterTelemetryLogger> logger,
            IEnumerable<ITelemetryEnricher> enrichers)
        {
            this.appCenter = appCenter;
            this.logger = logger;
            // ToList materialises the injected sequence once, so Enrichers is a list that callers
            // can add to or remove from, and every later merge reads it.
            this.Enrichers = enrichers.ToList();
        }

        /// <summary>
        /// <see cref="IAppCenterTelemetryLogger.TrackEvent(string, IDictionary{string,object})"/>
        /// </summary>
        public void TrackEvent(string name, IDictionary<string, object> properties)
        {
            // The merged dictionary, after the enrichers have run, is both sent to App Center and
            // used as the log scope.
            var propertiesWithDefaults = this.MergeWithDefaultProperties(properties);

            this.appCenter.TrackEvent(
                name,
                propertiesWithDefaults.ToDictionary(x => x.Key, x => x.Value as string ?? x.Value?.ToString()));

            // This goes through this class's own BeginScope, which forwards to the inner logger.
            using (this.BeginScope(propertiesWithDefaults))
            {
                this.logger.LogTrace("Track Event: {name} ({@properties})", name, propertiesWithDefaults);
            }
        }

        /// <summary>
        /// <see cref="IAppCenterTelemetryLogger.TrackEvent(string, ValueTuple{string,object}[])"/>
        /// </summary>
        public void TrackEvent(string name, params (string, object)[] properties)
        {
            // Duplicate or null keys in the tuples make the conversion throw before anything is
            // tracked.
            this.TrackEvent(name, AppCenterTelemetryLogger.ToDictionary(properties));
        }

        /// <summary>
        /// <see cref="IAppCenterTelemetryLogger.TrackException"/>
        /// </summary>
        public void TrackException(Exception ex, params (string, object)[] properties)
        {
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            // Null values become empty strings in the next step, so every value has a Length to
            // test.
            var propertiesWithDefaults = this.MergeWithDefaultProperties(
                AppCenterTelemetryLogger.ToDictionary(properties));

            // Stringify all the dictionary entries that are too long to be allowed
            // to be a property in AppCenter
            var props = propertiesWithDefaults
                .ToDictionary(x => x.Key, x => x.Value as string ?? x.Value?.ToString() ?? string.Empty);

            // Values shorter than 250 characters stay as properties: a 249-character value stays,
            // and a 250-character one becomes a text attachment built from its value and key.
            var smallerProps = props.Where(x => x.Value.Length < 250);
            var biggerProps = props.Where(x => x.Value.Length >= 250).ToArray();
            var smallProps = smallerProps.ToDictionary(x => x.Key, x => x.Value);

            this.appCenter.TrackError(
                ex,
                smallProps,
                attachments: biggerProps.Select(x => ErrorAttachmentLogDto.AttachmentWithText(x.Value, x.Key))
                    .ToArray());

            // The scope carries every property, including the long ones, but the trace message
            // only lists the short ones.
            using (this.BeginScope(props))
            {
                this.logger.LogTrace(ex, "Tracked Exception: {message} ({@properties})", ex.Message, smallProps);
            }
        }

        /// <summary>
        /// <see cref="IAppCenterTelemetryLogger.TrackTask"/>
        /// </summary>
        public void TrackTask(string name, TimeSpan duration, params (string, object)[] properties)
        {
            // The tuple keys must not repeat each other or be Type, DurationS or DurationBucket,
            // because Add throws on an existing key.
            var derivedProperties = AppCenterTelemetryLogger.ToDictionary(properties);

            // Add extra properties to aid in analytics
            derivedProperties.Add("Type", "Task");
            // For a 1.5 second task this adds 1.5 and the bucket "<3sec".
            derivedProperties.Add("DurationS", duration.TotalSeconds);
            derivedProperties.Add("DurationBucket", TelemetryUtilities.BucketTimespan(duration));

            this.TrackEvent(name, derivedProperties);
        }

        private static IDictionary<string, object> ToDictionary((string Key, object Value)[] properties) =>
            properties.ToDictionary(x => x.Key, x => x.Value);

        private IDictionary<string, object> MergeWithDefaultProperties(IDictionary<string, object> properties = null)
        {
            // A null argument is allowed, so Log can merge just the defaults and enricher output.
            properties ??= new Dictionary<string, object>();

            var mergedProperties = properties.With(this.DefaultProperties);

            // Pass merged properties through all of our enrichers so they can add more if they
            // need
            foreach (var enricher in this.Enrichers)
            {
                // Enrichers run after the defaults are combined, so each one sees those entries
                // and anything added by earlier enrichers.
                enricher.Enrich(mergedProperties);
            }

            return mergedProperties;
        }

        #region Implementation of ILogger

        /// <inheritdoc cref="ILogger.Log{TState}" />
        public void Log<TState>(
            LogLevel logLevel,
            EventId eventId,
            TState state,
            Exception exception,
            Func<TState, Exception, string> formatter)
        {
#pragma warning disable Serilog004
            // Every log call rebuilds the merged properties and reruns all enrichers to fill the
            // scope.
            using (this.logger.BeginScope(this.MergeWithDefaultProperties()))
            {
                this.logger.Log(logLevel, eventId, state, exception, formatter);
            }
#pragma warning restore Serilog004
        }

        /// <inheritdoc cref="ILogger.IsEnabled" />
        public bool IsEnabled(LogLevel logLevel) => this.logger.IsEnabled(logLevel);

        /// <inheritdoc cref="ILogger.BeginScope{TState}" />
        public IDisposable BeginScope<TState>(TState state) => this.logger.BeginScope(state);

        #endregion Implementation of ILogger
    }
}
