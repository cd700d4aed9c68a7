/*
 * Abstract base with no members, which all typed setting change requests derive from.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public abstract class SettingChangeRequestDto
    {
    }
}
