/*
 * Read-only bundle of a meter test id, its parameters and its optional recorded steps, built by
 * MeterTestResultDto.ResultsAndParameters.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Bluetooth.MeterTest;

public class MeterTestResultRawDto
{
    public MeterTestResultRawDto(string id, MeterTestParametersDto parameters, IReadOnlyList<StepStateDto>? steps)
    {
        Id = id;
        Parameters = parameters;
        Steps = steps;
    }

    public string Id { get; }
    public MeterTestParametersDto Parameters { get; }
    public IReadOnlyList<StepStateDto>? Steps { get; }
}
