/*
 * Wraps the solar source sequence; null throws, but an empty sequence is accepted and makes
 * EnergyFlowDto.HasSolar false.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Dashboard
{
    public class SolarSourcesSummaryDto
    {
        public SolarSourcesSummaryDto(IEnumerable<SolarSourceDto> sources)
        {
            Sources = sources ?? throw new ArgumentNullException(nameof(sources));
        }

        public IEnumerable<SolarSourceDto> Sources { get; }
    }
}
