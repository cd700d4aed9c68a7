/*
 * Holds the desired and the reported state of four relays as two parallel JSON contracts, with
 * each relay stored under the key "1" to "4". The desired type adds a default in which every relay
 * takes IndividualRelayDesiredSettings.Default, plus a lookup by numeric id. The reported type
 * walks its relays against a desired set to collect ConfigurationDifference entries in id order.
 * Both types implement value equality by comparing the four relay slots one by one, and build
 * their hash codes from the same slots.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quanotia.Contracts.DeviceSettings
{
    public class RelayDesiredSettings : IEquatable<RelayDesiredSettings>
    {
        /// <summary>
        /// Newtonsoft picks this public parameterless constructor when deserializing, so a relay
        /// key missing from the JSON leaves that relay null rather than taking the value that
        /// Default would give it.
        /// </summary>
        public RelayDesiredSettings()
        {

        }

        /// <summary>
        /// Copies the four references, so the new instance shares its
        /// IndividualRelayDesiredSettings objects with r. A null r throws NullReferenceException.
        /// </summary>
        public RelayDesiredSettings(RelayDesiredSettings r)
        {
            this.Relay1 = r.Relay1;
            this.Relay2 = r.Relay2;
            this.Relay3 = r.Relay3;
            this.Relay4 = r.Relay4;
        }

        public RelayDesiredSettings(IndividualRelayDesiredSettings relay1, IndividualRelayDesiredSettings relay2, IndividualRelayDesiredSettings relay3, IndividualRelayDesiredSettings relay4)
        {
            this.Relay1 = relay1;
            this.Relay2 = relay2;
            this.Relay3 = relay3;
            this.Relay4 = relay4;
        }

        /// <summary>
        /// A new outer object is built on every read, so setting a relay on one Default result does
        /// not touch another.
        /// </summary>
        public static RelayDesiredSettings Default
        {
            get => new RelayDesiredSettings(IndividualRelayDesiredSettings.Default, IndividualRelayDesiredSettings.Default, IndividualRelayDesiredSettings.Default, IndividualRelayDesiredSettings.Default);
        }

        /// <summary>
        /// The JSON keys "1" to "4" match the ids accepted by GetRelayFromId.
        /// </summary>
        [JsonProperty("1")]
        public IndividualRelayDesiredSettings Relay1 { get; set; }

        [JsonProperty("2")]
        public IndividualRelayDesiredSettings Relay2 { get; set; }

        [JsonProperty("3")]
        public IndividualRelayDesiredSettings Relay3 { get; set; }

        [JsonProperty("4")]
        public IndividualRelayDesiredSettings Relay4 { get; set; }

        /// <summary>
        /// Maps ids 1 to 4 onto the matching property. Any other id, such as 0 or 5, yields null,
        /// and so does a valid id whose relay was never set, so callers must check for null in both
        /// cases.
        /// </summary>
        public IndividualRelayDesiredSettings GetRelayFromId(int id)
        {
            switch (id)
            {
                case 1:
                    return Relay1;
                case 2:
                    return Relay2;
                case 3:
                    return Relay3;
                case 4:
                    return Relay4;
                default:
                    return null;
            }
        }

        #region HashCode
        /// <summary>
        /// The as cast turns an object of any other type into null, which the typed Equals reports
        /// as unequal.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as RelayDesiredSettings);

        /// <summary>
        /// EqualityComparer.Default treats two null relays as equal and otherwise defers to
        /// IndividualRelayDesiredSettings.Equals, so two instances built by the parameterless
        /// constructor compare equal.
        /// </summary>
        public bool Equals(RelayDesiredSettings other)
        {
            return other != null &&
                   EqualityComparer<IndividualRelayDesiredSettings>.Default.Equals(Relay1, other.Relay1) &&
                   EqualityComparer<IndividualRelayDesiredSettings>.Default.Equals(Relay2, other.Relay2) &&
                   EqualityComparer<IndividualRelayDesiredSettings>.Default.Equals(Relay3, other.Relay3) &&
                   EqualityComparer<IndividualRelayDesiredSettings>.Default.Equals(Relay4, other.Relay4);
        }

        /// <summary>
        /// Mixes the four relay hashes in the same order as Equals, with a null relay adding 0;
        /// overflow wraps in the default unchecked context. The relays are settable, so changing
        /// one after the object has been used as a dictionary key or set member makes it unfindable
        /// there.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1454388498;
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayDesiredSettings>.Default.GetHashCode(Relay1);
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayDesiredSettings>.Default.GetHashCode(Relay2);
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayDesiredSettings>.Default.GetHashCode(Relay3);
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayDesiredSettings>.Default.GetHashCode(Relay4);
            return hashCode;
        }
        #endregion
    }

    public class RelayReportedSettings : IEquatable<RelayReportedSettings>
    {
        /// <summary>
        /// Used by Newtonsoft. Relays absent from the reported JSON stay null, and GetDifferences
        /// then treats them as relays with every field null.
        /// </summary>
        public RelayReportedSettings()
        {

        }

        /// <summary>
        /// Shares the relay objects of r rather than copying them. A null r throws
        /// NullReferenceException.
        /// </summary>
        public RelayReportedSettings(RelayReportedSettings r)
        {
            this.Relay1 = r.Relay1;
            this.Relay2 = r.Relay2;
            this.Relay3 = r.Relay3;
            this.Relay4 = r.Relay4;
        }

        public RelayReportedSettings(IndividualRelayReportedSettings relay1, IndividualRelayReportedSettings relay2, IndividualRelayReportedSettings relay3, IndividualRelayReportedSettings relay4)
        {
            this.Relay1 = relay1;
            this.Relay2 = relay2;
            this.Relay3 = relay3;
            this.Relay4 = relay4;
        }

        [JsonProperty("1")]
        public IndividualRelayReportedSettings Relay1 { get; set; }

        [JsonProperty("2")]
        public IndividualRelayReportedSettings Relay2 { get; set; }

        [JsonProperty("3")]
        public IndividualRelayReportedSettings Relay3 { get; set; }

        [JsonProperty("4")]
        public IndividualRelayReportedSettings Relay4 { get; set; }

        #region HashCode
        public override bool Equals(object obj) => Equals(obj as RelayReportedSettings);

        public bool Equals(RelayReportedSettings other)
        {
            return other != null &&
                   EqualityComparer<IndividualRelayReportedSettings>.Default.Equals(Relay1, other.Relay1) &&
                   EqualityComparer<IndividualRelayReportedSettings>.Default.Equals(Relay2, other.Relay2) &&
                   EqualityComparer<IndividualRelayReportedSettings>.Default.Equals(Relay3, other.Relay3) &&
                   EqualityComparer<IndividualRelayReportedSettings>.Default.Equals(Relay4, other.Relay4);
        }

        public override int GetHashCode()
        {
            var hashCode = -1454388498;
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayReportedSettings>.Default.GetHashCode(Relay1);
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayReportedSettings>.Default.GetHashCode(Relay2);
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayReportedSettings>.Default.GetHashCode(Relay3);
            hashCode = hashCode * -1521134295 + EqualityComparer<IndividualRelayReportedSettings>.Default.GetHashCode(Relay4);
            return hashCode;
        }
        #endregion

        /// <summary>
        /// Lists differences in relay order 1 to 4, pairing each reported relay with the desired
        /// relay of the same id. desired must be non-null; a reported relay that is null, as on a
        /// parameterless instance, counts as one with every field null.
        /// </summary>
        internal IEnumerable<ConfigurationDifference> GetDifferences(RelayDesiredSettings desired)
        {
            List<ConfigurationDifference> configurationDifferences = new List<ConfigurationDifference>();

            // The id passed here is the same number as the relay's JSON key. desired.Relay1 is
            // handed over as it is, even when null.
            configurationDifferences.AddRange((Relay1 ?? new IndividualRelayReportedSettings()).GetDifferences(1, desired.Relay1));
            configurationDifferences.AddRange((Relay2 ?? new IndividualRelayReportedSettings()).GetDifferences(2, desired.Relay2));
            configurationDifferences.AddRange((Relay3 ?? new IndividualRelayReportedSettings()).GetDifferences(3, desired.Relay3));
            configurationDifferences.AddRange((Relay4 ?? new IndividualRelayReportedSettings()).GetDifferences(4, desired.Relay4));

            // The result is an already filled List, so the four relays are compared once here and
            // not again each time the caller enumerates it.
            return configurationDifferences;
        }
    }
}
