/*
 * Maps site role names to display labels; the coordinator role's name becomes "Master", any other
 * value passes through.
 */
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings;

public class SiteCoordinatorDisplayNames
{
    private Dictionary<string, string> names = new Dictionary<string, string>();

    public SiteCoordinatorDisplayNames()
    {
        names.Add(SiteRole.Coordinator.ToString(), "Master");
    }

    /// <summary>
    /// Unlisted values return unchanged; a null value throws from TryGetValue.
    /// </summary>
    public string GetDisplayName(string value)
    {
        if (names.TryGetValue(value, out var displayName))
        {
            return displayName;
        }
        return value;
    }
}
