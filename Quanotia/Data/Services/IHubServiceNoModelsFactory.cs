/*
 * Returns a hub service for the given cloud platform, or for Azure when none is given.
 */
namespace Quanotia.Data.Services;

public interface IHubServiceNoModelsFactory
{
    IIotHubServiceNoAzureModels GetHubService(CloudPlatformType cloudPlatformName = CloudPlatformType.Azure);
}
