/*
 * Configuration categories with fixed int values, from Electrical 0 to Monitor 4.
 */
namespace Quanotia.Dashboard
{
    public enum ConfigurationType : int
    {
        Electrical = 0,
        Network = 1,
        DeviceControl = 2,
        SystemGeneratedDeviceControl = 3,
        Monitor = 4
    }
}
