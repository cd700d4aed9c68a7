/*
 * Integer control codes: Power 0, Shutdown 1, Stop 2.
 */
namespace Quanotia.Data.Models
{
    public static class SGInverterControl
    {
        public const int Power = 0;
        public const int Shutdown = 1;
        public const int Stop = 2;
    }
}
