/*
 * Operation types Set, Schedule and Optimise, numbered from zero, with Set as the default.
 */
namespace Quanotia.Contracts.Api.Settings.Models
{
    public enum InverterOperationTypeEnum
    {
        Set = 0,
        Schedule = 1,
        Optimise = 2
    }
}
