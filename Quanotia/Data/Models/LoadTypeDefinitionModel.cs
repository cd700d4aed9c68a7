/*
 * Immutable positional record pairing a load type name with four timing durations.
 */
using System;

namespace Quanotia.Data.Models
{
    public record LoadTypeDefinitionModel(
        string LoadType,
        TimeSpan OnDelay,
        TimeSpan OffDelay,
        TimeSpan MinRunTime,
        TimeSpan MinOffTime);
}
