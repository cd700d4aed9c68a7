/*
 * Access role; zero is SYSTEM_ADMIN, so a default value means admin.
 */
namespace Quanotia.Contracts.Telemetry.SystemStatus
{
    public enum Roles
    {
        SYSTEM_ADMIN = 0,
        USER = 1
    }
}
