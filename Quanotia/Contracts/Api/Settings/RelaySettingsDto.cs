/*
 * Describes one relay by name and two flags as a class with value equality rather than reference
 * equality; the constructor flattens optional flags to plain booleans, and the operators, Equals
 * and GetHashCode all read those same three members.
 */
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.Api.Settings
{
    public class RelaySettingsDto : IEquatable<RelaySettingsDto>
    {
        public RelaySettingsDto(string name, bool? installed, bool? active)
        {
            Name = name;
            // A missing flag becomes false, so new RelaySettingsDto("R1", null, true) equals new
            // RelaySettingsDto("R1", false, true).
            Installed = installed.GetValueOrDefault();
            Active = active.GetValueOrDefault();
        }

        public string Name { get; }
        public bool Installed { get; }
        public bool Active { get; }

        public static bool operator ==(RelaySettingsDto left, RelaySettingsDto right)
        {
            // The default comparer settles null operands itself (both null gives true, one null
            // gives false) before calling Equals, so the operator accepts nulls on either side.
            return EqualityComparer<RelaySettingsDto>.Default.Equals(left, right);
        }

        public static bool operator !=(RelaySettingsDto left, RelaySettingsDto right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RelaySettingsDto);
        }

        public bool Equals(RelaySettingsDto other)
        {
            // other != null goes through the overloaded operator above, and the comparer decides
            // it from the null check alone without calling back into this method, so there is no
            // recursion; Name then compares ordinally and case-sensitively.
            return other != null &&
                   Name == other.Name &&
                   Installed == other.Installed && Active == other.Active;
        }

        public override int GetHashCode()
        {
            var hashCode = -188544226;
            // The default string comparer hashes a null Name as 0, so a relay without a name still
            // produces a hash.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            hashCode = hashCode * -1521134295 + Installed.GetHashCode();
            hashCode = hashCode * -1521134295 + Active.GetHashCode();
            return hashCode;
        }
    }
}
