/*
 * Wraps one optional flag in a value type whose equality and hash depend only on that flag; both
 * operators and the object overload route to the typed Equals.
 */
using System;

namespace Quanotia.Contracts.Api.Settings
{
    public struct ACCoupledSettingsDto : IEquatable<ACCoupledSettingsDto>
    {
        public ACCoupledSettingsDto(bool? isACCoupledEnabled)
        {
            IsACCoupledEnabled = isACCoupledEnabled;
        }

        public bool? IsACCoupledEnabled { get; set; }

        public static bool operator ==(ACCoupledSettingsDto left, ACCoupledSettingsDto right) 
        {
            return left.Equals(right);
        }

        public static bool operator !=(ACCoupledSettingsDto left, ACCoupledSettingsDto right) 
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is ACCoupledSettingsDto dto && Equals(dto);
        }

        public bool Equals(ACCoupledSettingsDto other)
        {
            // Lifted comparison: two nulls are equal, while null against true or false is unequal.
            return IsACCoupledEnabled == other.IsACCoupledEnabled;
        }

        public override int GetHashCode()
        {
            var hashCode = -461512353;
            // A null flag hashes as 0, the same as false, though the two compare unequal.
            hashCode = hashCode * -1521134295 + IsACCoupledEnabled.GetHashCode();
            return hashCode;
        }
    }
}
