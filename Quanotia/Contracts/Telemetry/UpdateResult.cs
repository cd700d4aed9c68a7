/*
 * Update result: 0 to 2 normal or good, 20 and 21 failures.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum UpdateResult : ushort
    {
        Normal = 0,
        BinFileOK = 1,
        UpdateSuccess = 2,
        BinFileNotGood = 20,
        UpdateFail = 21
    }
}
