/*
 * Holds a device's serial number, phase and phase role, with value equality based on the serial
 * number and phase. Because the hash uses the same case-insensitive comparer as Equals, this
 * identity can serve as a key in hashed collections.
 */
using System;

namespace Quanotia.Dashboard
{
    public class BaseAboutDeviceLite : IEquatable<BaseAboutDeviceLite>
    {
        public BaseAboutDeviceLite(string serialNumber, Phase phase, PhaseRole phaseRole)
        {
            SerialNumber = serialNumber;
            Phase = phase;
            PhaseRole = phaseRole;
        }

        public string SerialNumber { get; }
        public Phase Phase { get; }

        public PhaseRole PhaseRole { get; }

        public bool Equals(BaseAboutDeviceLite other)
        {
            // The serial number is compared ignoring case, and PhaseRole is ignored. With a null
            // other, the string comparison gets null and returns false.
            return SerialNumber.Equals(other?.SerialNumber, StringComparison.InvariantCultureIgnoreCase) && Phase == other?.Phase;
        }
        
        public override int GetHashCode()
        {
            // Serial numbers that differ only in case hash the same.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(SerialNumber) + Phase.GetHashCode();
        }
    }
}
