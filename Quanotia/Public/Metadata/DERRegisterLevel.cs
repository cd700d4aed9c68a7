/*
 * Internal enum; the default zero value is No, not Unknown (-1).
 */
namespace Quanotia.Public.Metadata
{
    enum DERRegisterLevel
    {
        Unknown = -1,
        No = 0,
        Level1 = 1,
        Level2 = 2
    }
}
