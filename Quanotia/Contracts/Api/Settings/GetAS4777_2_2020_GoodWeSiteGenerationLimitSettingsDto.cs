namespace Quanotia.Contracts.Api.Settings;

/// <summary>
/// Validity limit type of setting value for as4777-2-2020 feature specific to a site.
/// </summary>
public struct GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto : IEquatable<GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto"/> struct.
    /// </summary>
    /// <param name="limitType">Generation limit type of the goodwe inverter.</param>
    /// <param name="limitInVA">Minimum and maximum limit in volt-amperes.</param>
    public GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto(Quanotia.Contracts.Telemetry.Enums.GoodWeSiteGenerationLimitType? limitType = null, MinMaxValueDto limitInVA = default)
    {
        // When no range is passed, LimitInVA holds default(MinMaxValueDto), not null.
        LimitType = limitType;
        LimitInVA = limitInVA;
    }

    /// <summary>
    /// Gets the generation limit type of the goodwe inverter.
    /// </summary>
    public Quanotia.Contracts.Telemetry.Enums.GoodWeSiteGenerationLimitType? LimitType { get; }

    /// <summary>
    /// Gets the minimum and maximum limit in volt-amperes.
    /// </summary>
    public MinMaxValueDto LimitInVA { get; }

    public static bool operator ==(GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto left, GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto left, GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto right)
    {
        return !(left == right);
    }

    public override bool Equals(object? obj)
    {
        // Returns false for null or any other type. A boxed value of this struct falls through to
        // the typed Equals.
        return obj is GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto other && Equals(other);
    }

    public bool Equals(GetAS4777_2_2020_GoodWeSiteGenerationLimitSettingsDto other)
    {
        // Both the generation limit type and the VA range must match. A null type matches only
        // another null type.
        return LimitType == other.LimitType && LimitInVA.Equals(other.LimitInVA);
    }

    public override int GetHashCode()
    {
        // The hash combines the same two fields Equals compares, so equal values hash alike.
        int hashCode = 998178728;
        // A null type contributes 0. Overflow in the multiplication wraps silently under unchecked
        // arithmetic.
        hashCode = hashCode * -1521134295 + LimitType.GetHashCode();
        hashCode = hashCode * -1521134295 + LimitInVA.GetHashCode();
        return hashCode;
    }
}
