/*
 * Access levels, where RW is value 0 and the default and R is 1.
 */
namespace Quanotia.Dashboard
{
    public enum AccessType
    {
        RW,
        R
    }
}
