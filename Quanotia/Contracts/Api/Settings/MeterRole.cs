/*
 * Meter roles numbered from 1, so default(MeterRole), which is zero, names no member.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public enum MeterRole {
        Main = 1,
        Auxiliary = 2
    }
}
