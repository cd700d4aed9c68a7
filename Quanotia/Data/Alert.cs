/*
 * Enumerations for an alert's workflow state and its monitor condition.
 */
namespace Quanotia.Data
{
    public enum AlertState
    {
        New,
        Acknowledged,
        Closed
    }

    public enum MonitorCondition
    {
        Resolved,
        Fired
    }
}
