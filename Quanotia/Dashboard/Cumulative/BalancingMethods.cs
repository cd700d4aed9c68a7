/*
 * Balancing methods numbered explicitly from NaiveMethod 0 to FixedConsumption 2.
 */
namespace Quanotia.Dashboard.Cumulative
{
    public enum BalancingMethods
    {
        NaiveMethod = 0,
        FixedGrid = 1,
        FixedConsumption = 2
    }
}
