/*
 * Bundles the time of the latest telemetry with recent Event and Error lists; the lists are stored
 * by reference without null checks, so later changes by the caller show through.
 */
using System;
using System.Collections.Generic;
using Quanotia.Contracts.Telemetry.SystemStatus;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class ErrorsAndEventsDto
    {
        public ErrorsAndEventsDto(DateTime latestTelemetryUtc, List<Event> recentEvents, List<Error> recentErrors)
        {
            LatestTelemetryUtc = latestTelemetryUtc;
            RecentEvents = recentEvents;
            RecentErrors = recentErrors;
        }

        public DateTime LatestTelemetryUtc { get; }
        public List<Event> RecentEvents { get; }
        public List<Error> RecentErrors { get; }
    }
}
