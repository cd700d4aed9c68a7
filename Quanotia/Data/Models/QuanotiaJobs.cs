/*
 * Job names with implicit values counted from 0, so inserting a member shifts the values after it.
 */
namespace Quanotia.Data.Models
{
    public enum QuanotiaJobs
    {
        PopulateDeviceVersion,
        SaveTelemetryToDb,
        ThinAzureStorage01,
        ThinAzureStorage02,
        ThinAzureStorage03,
        ClearTelemetryAzureStorage,
        DeleteAzureStorage
    }
}
