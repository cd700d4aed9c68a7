/*
 * Test progress: zero while testing, one when complete.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum TestResult : ushort
    {
        Testing = 0,
        Complete = 1
    }
}
