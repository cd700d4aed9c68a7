/*
 * Immutable value pairing an optional desired version with its optional corresponding reported
 * version, with value equality over both.
 */
using System;

namespace Quanotia.Contracts.Api.Settings.Models
{
  public struct TwinVersionDto : IEquatable<TwinVersionDto>
  {
     public TwinVersionDto(long? latestDesiredVersion, long? correspondingReportedVersion)
     {
        LatestDesiredVersion = latestDesiredVersion;
        CorrespondingReportedVersion = correspondingReportedVersion;
     }

     public long? LatestDesiredVersion { get; }
     public long? CorrespondingReportedVersion { get; }

     public bool ReportedMatchesDesired
     {
        // The HasValue check counts two missing versions as a mismatch, since lifted == alone
        // treats null == null as true; desired 5 with reported 5 gives true, both null gives
        // false.
        get { return CorrespondingReportedVersion.HasValue && CorrespondingReportedVersion == LatestDesiredVersion; }
     }

     public static bool operator ==(TwinVersionDto left, TwinVersionDto right)
     {
        return left.Equals(right);
     }

     public static bool operator !=(TwinVersionDto left, TwinVersionDto right)
     {
        return !(left == right);
     }

    public override bool Equals(object obj)
    {
      return obj is TwinVersionDto && Equals((TwinVersionDto) obj);
    }

    public bool Equals(TwinVersionDto other)
    {
      // Unlike ReportedMatchesDesired, this treats two nulls in the same field as equal.
      return LatestDesiredVersion == other.LatestDesiredVersion && CorrespondingReportedVersion == other.CorrespondingReportedVersion;
    }

    public override int GetHashCode()
    {
       unchecked
       {
          var hashCode = -170820663;
          // Overflow wraps inside unchecked, and a null field contributes its nullable hash of
          // zero.
          hashCode = hashCode * -1521134295 + LatestDesiredVersion.GetHashCode();
          hashCode = hashCode * -1521134295 + CorrespondingReportedVersion.GetHashCode();
          return hashCode;
       }
    }
  }

}
