/*
 * Lists Australian states and territories, numbered by default from NSW = 0 to WA = 7.
 */
using Quanotia.Bands;
using Quanotia.Bands.Inverter;
using Quanotia.Units;

namespace Quanotia.Utils
{
    public enum AustralianState
    {
        NSW,
        QLD,
        ACT,
        VIC,
        TAS,
        NT,
        SA,
        WA
    }
}
