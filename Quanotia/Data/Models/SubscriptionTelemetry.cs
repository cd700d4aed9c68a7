/*
 * Carries a site's subscription details and message-tracking ids, with value equality over a fixed
 * set of fields so that equal instances compare and hash alike. The operators, both Equals
 * overloads and GetHashCode all work from the same nine fields; SystemId, SystemStatus and the
 * RossTelemetry list take no part in any of them.
 */
using Quanotia.Contracts.Telemetry;
using System;
using System.Collections.Generic;

namespace Quanotia.Data.Models
{
    public class SubscriptionTelemetry : IEquatable<SubscriptionTelemetry>
    {
        public String SystemId { get; set; }
        public Guid SiteId { get; set; }
        public string SerialNumber { get; set; }
        public string ModelName { get; set; }
        public string ConnectionPointIdentifier { get; set; }
        public string InstallerProponentId { get; set; }
        public int SubscriberId { get; set; }
        public string SystemStatus { get; set; }
        public DateTime LastSystemStatusReceived { get; set; }
        public string LatestMessageId { get; set; }
        public string LastProcessedMessageId { get; set; }
        public List<RossTelemetry> RossTelemetry { get; set; }

        public static bool operator ==(SubscriptionTelemetry left, SubscriptionTelemetry right)
        {
            // The default comparer returns true for two nulls and false for exactly one null
            // before it calls Equals(SubscriptionTelemetry), so neither operand needs a null check
            // here.
            return EqualityComparer<SubscriptionTelemetry>.Default.Equals(left, right);
        }

        public static bool operator !=(SubscriptionTelemetry left, SubscriptionTelemetry right)
        {
            return !(left == right);
        }

        
        public override bool Equals(object obj)
        {
            return Equals(obj as SubscriptionTelemetry);
        }

        public bool Equals(SubscriptionTelemetry other)
        {
            // The null test goes through the overloaded operator, which hands a null right side to
            // the comparer; the comparer returns false without calling back into this method, so
            // there is no recursion.
            return other != null &&
                   SiteId == other.SiteId &&
                   SerialNumber == other.SerialNumber &&
                   ModelName == other.ModelName &&
                   ConnectionPointIdentifier == other.ConnectionPointIdentifier &&
                   InstallerProponentId == other.InstallerProponentId &&
                   SubscriberId == other.SubscriberId &&
                   LastSystemStatusReceived == other.LastSystemStatusReceived &&
                   LatestMessageId == other.LatestMessageId &&
                   LastProcessedMessageId == other.LastProcessedMessageId;
        }

        public override int GetHashCode()
        {
            // Mixes the same fields that Equals compares, so equal instances get equal hashes;
            // null strings are hashed by the default comparer instead of by calling GetHashCode on
            // them, so they do not throw.
            var hashCode = -271848121;
            hashCode = hashCode * -1521134295 + SiteId.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SerialNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ModelName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ConnectionPointIdentifier);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(InstallerProponentId);
            hashCode = hashCode * -1521134295 + SubscriberId.GetHashCode();
            hashCode = hashCode * -1521134295 + LastSystemStatusReceived.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LatestMessageId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LastProcessedMessageId);
            return hashCode;
        }
    }
}
