namespace Quanotia.Contracts.Api.Settings;

/// <summary>
/// Validity limit type of setting value for as4777-2-2020 feature specific to a site.
/// </summary>
public struct GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto : IEquatable<GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto"/> struct.
    /// </summary>
    /// <param name="limitType">Export limit type of the goodwe inverter.</param>
    /// <param name="limitInWatts">Minimum and maximum limit in watts.</param>
    public GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto(Quanotia.Contracts.Telemetry.Enums.GoodWeSiteExportLimitType? limitType = null, MinMaxValueDto limitInWatts = default)
    {
        // When no range is passed, LimitInWatts holds default(MinMaxValueDto) rather than null,
        // because the field is a struct.
        LimitType = limitType;
        LimitInWatts = limitInWatts;
    }

    /// <summary>
    /// Gets the export limit type of the goodwe inverter.
    /// </summary>
    public Quanotia.Contracts.Telemetry.Enums.GoodWeSiteExportLimitType? LimitType { get; }

    /// <summary>
    /// Gets the minimum and maximum limit in watts.
    /// </summary>
    public MinMaxValueDto LimitInWatts { get; }

    public static bool operator ==(GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto left, GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto left, GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto right)
    {
        // Defined through == so the two operators can never disagree.
        return !(left == right);
    }

    public override bool Equals(object? obj)
    {
        // A null or differently typed object is never equal. A boxed instance of this struct is
        // compared field by field.
        return obj is GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto other && Equals(other);
    }

    public bool Equals(GetAS4777_2_2020_GoodWeSiteExportLimitSettingsDto other)
    {
        // Equal only when both the export limit type and the watt range match. A null type equals
        // only another null type.
        return LimitType == other.LimitType && LimitInWatts.Equals(other.LimitInWatts);
    }

    public override int GetHashCode()
    {
        // Mix in only fields that Equals compares, so equal values always give the same hash.
        int hashCode = 998178728;
        // A null LimitType hashes to 0. The multiply-add wraps on overflow in the default
        // unchecked context.
        hashCode = hashCode * -1521134295 + LimitType.GetHashCode();
        hashCode = hashCode * -1521134295 + LimitInWatts.GetHashCode();
        return hashCode;
    }
}
