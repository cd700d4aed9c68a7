/*
 * Returns a telemetry storage repository for a cloud platform, with Azure as the default.
 */
using Quanotia.Data.Services;

namespace Quanotia.Data.Repositories;

public interface IStorageServiceNoRawFactory
{
    IStorageServiceNoRaw GetStorageRepository(CloudPlatformType cloudPlatformName = CloudPlatformType.Azure);
}
