/*
 * Holds the outcome of one meter test run: the original request, the parameters used, timing,
 * final state, optional error code and summary, per-phase results, recorded steps and logs. Every
 * value is fixed at construction and exposed read-only.
 */
using System.Collections.Generic;
using NodaTime;

namespace Quanotia.Contracts.Bluetooth.MeterTest;

public class MeterTestResultDto
{
    public MeterTestResultDto(MeterTestRequestDto request, Instant? startUtc, Instant? endUtc, 
        MeterTestParametersDto parameters, 
        MeterTestStateEnum state, MeterTestErrorCode? errorCode, string? summary, 
        IReadOnlyList<SinglePhaseResultStatus> results, 
        IReadOnlyList<StepStateDto>? steps, string? logs,
        Duration startUptime)
    {
        Request = request;
        StartUtc = startUtc;
        EndUtc = endUtc;
        Parameters = parameters;
        State = state;
        ErrorCode = errorCode;
        Summary = summary;
        Results = results;
        Steps = steps;
        Logs = logs;
        StartUptime = startUptime;
    }

    public MeterTestRequestDto Request { get; }
    public Instant? StartUtc { get; }
    public Instant? EndUtc { get; }
    public MeterTestParametersDto Parameters { get; }
    public MeterTestStateEnum State { get; }
    public MeterTestErrorCode? ErrorCode { get; }
    public string? Summary { get; }
    public IReadOnlyList<SinglePhaseResultStatus> Results { get; }
    public IReadOnlyList<StepStateDto>? Steps { get; }
    public string? Logs { get; }
    public Duration StartUptime { get; }

    /// <summary>
    /// Projects only the request id, parameters and steps into a raw DTO and drops state, errors,
    /// results and logs. Request must be non-null, since its Id is read directly.
    /// </summary>
    public MeterTestResultRawDto ResultsAndParameters()
    {
        return new MeterTestResultRawDto(Request.Id, Parameters, Steps);
    }
}
