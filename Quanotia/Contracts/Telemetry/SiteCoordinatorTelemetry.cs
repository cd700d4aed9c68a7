/*
 * Record bundling a calculator string, its output map, string-keyed targets, peers in fault, and
 * an optional own-fault flag.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Telemetry;

public record SiteCoordinatorTelemetry(string Calculator,
    Dictionary<string, object> FromCalculator,
    Dictionary<string, SiteCoordinatorTarget> Targets,
    List<string> PeersInFault,
    bool? WeAreInFault);
