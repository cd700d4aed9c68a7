/*
 * Wraps a map of time zone aliases, storing the dictionary passed in without copying it.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings;

public record TimeZoneAliasSettingsDto
{
    public TimeZoneAliasSettingsDto(Dictionary<string, string> aliasMappings)
    {
        AliasMappings = aliasMappings;
    }

    public Dictionary<string, string> AliasMappings { get; }
}
