/*
 * Times each HTTP request that passes through this handler and reports it as a telemetry task
 * named by method and path. The task carries the request's Request-Id header and whether the call
 * succeeded, plus either the status code or the exception type and message. On failure, the
 * Request-Id is attached to the exception's data before the exception is rethrown.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Quanotia.Mobile.Installer.App.Infrastructure.Api
{
    public class HttpRequestTimingMiddleware : DelegatingHandler
    {
        private readonly IAppCenterTelemetryLogger eventLogger;
        private readonly ILogger<HttpRequestTimingMiddleware> logger;

        public HttpRequestTimingMiddleware(
            IAppCenterTelemetryLogger eventLogger,
            ILogger<HttpRequestTimingMiddleware> logger)
        {
            this.eventLogger = eventLogger;
            this.logger = logger;
        }

        protected override async Task<HttpResponseMessage> SendAsync(
            HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            var stopwatch = Stopwatch.StartNew();
            // Takes the first Request-Id header value and falls back to an empty string when the
            // header is absent, so telemetry always gets a value.
            var requestId = (request.Headers.TryGetValues("Request-Id", out var requestIdValues) ? requestIdValues.FirstOrDefault()?.ToString() : null) ?? string.Empty;
            var method = request.Method.ToString().ToUpperInvariant();
            try
            {
                // A response with an error status code still counts as a success here; only a
                // thrown exception marks failure.
                var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                eventLogger.TrackTask(
                    $"{method} {request.RequestUri.AbsolutePath}",
                    stopwatch.Elapsed,
                    ("SubType", "Http"),
                    ("Success", true),
                    ("Request-Id", requestId),
                    ("StatusCode", response.StatusCode));

                return response;
            }
            catch (Exception e)
            {
                eventLogger.TrackTask(
                    $"{method} {request.RequestUri.AbsolutePath}",
                    stopwatch.Elapsed, 
                    ("SubType", "Http"),
                    ("Success", false),
                    ("Request-Id", requestId),
                    ("ExceptionType", e.GetType().Name), 
                    ("ExceptionMessage", e.Message));

                e.Data?.Add("Request-Id", requestId);
                // A bare throw keeps the original stack trace for callers.
                throw;
            }
        }
    }
}
