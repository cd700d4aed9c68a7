/*
 * Supplies a storage repository for a cloud platform, using Azure when no platform is passed.
 */
namespace Quanotia.Data
{
    public interface IStorageRepositoryFactory
    {
        IStorageRepository GetStorageRepository(Services.CloudPlatformType cloudPlatformName = Services.CloudPlatformType.Azure);
    }
}
