/*
 * AC output wiring in a ushort; values are 0, 1 and 3, so 2 has no name.
 */
namespace Quanotia.Contracts.Telemetry
{
    public enum ACoutType : ushort
    {
        SinglePhase = 0,
        ThreePhase4WireOr2Phase3Wire = 1,
        ThreePhase3WireOrThreePhase4Wire = 3
    }
}
