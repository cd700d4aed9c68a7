/*
 * Where a reader takes values from; Desired is zero and the default.
 */
namespace Quanotia.Contracts.Api.Settings
{
    public enum UniveralSettingSource
    {
        Desired,
        Reported,
        Intent
    }
}
