/*
 * Phase numbers A to C as 0 to 2 and ABC as 3. PhaseRole gives each role a fixed number, with
 * Standalone as 0.
 */
namespace Quanotia.Dashboard
{
    public enum Phase : int
    {
        A = 0,
        B = 1,
        C = 2,
        ABC = 3
    }

    public enum PhaseRole
    {
        Standalone = 0,
        Coordinator = 1,
        Worker = 2,
        Incompatible = 3,
        GridTie = 4,
        SecondaryCoordinator = 5
    }
}
