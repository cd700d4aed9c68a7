/*
 * Returns a device twin update service for a cloud platform, with Azure as the default.
 */
namespace Quanotia.Data.Services;

public interface IHubServiceNetFactory
{
    IDeviceTwinUpdateService GetHubService(CloudPlatformType cloudPlatformName = CloudPlatformType.Azure);
}
