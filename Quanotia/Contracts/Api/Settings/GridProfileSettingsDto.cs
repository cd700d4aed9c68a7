namespace Quanotia.Contracts.Api.Settings;

/// <summary>
/// Details of GridProfile.
/// </summary>
public struct GridProfileSettingsDto : IEquatable<GridProfileSettingsDto>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GridProfileSettingsDto"/> struct.
    /// </summary>
    /// <param name="gridProfileId">Grid profile Id of the site.</param>
    /// <param name="correlationId">Correlation id.</param>
    /// <param name="safetyCountry">Safety Country.</param>
    public GridProfileSettingsDto(Guid? gridProfileId = null, string? correlationId = null, int? safetyCountry = null)
    {
        GridProfileId = gridProfileId;
        CorrelationId = correlationId;
        SafetyCountry = safetyCountry;
    }

    /// <summary>
    /// Gets the grid profile Id of the site.
    /// </summary>
    public Guid? GridProfileId { get; }

    /// <summary>
    /// Gets the correlation id.
    /// </summary>
    public string? CorrelationId { get; }

    /// <summary>
    /// Gets the safety country.
    /// </summary>
    public int? SafetyCountry { get; }

    public static bool operator ==(GridProfileSettingsDto left, GridProfileSettingsDto right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(GridProfileSettingsDto left, GridProfileSettingsDto right)
    {
        return !(left == right);
    }

    public override bool Equals(object? obj)
    {
        return obj is GridProfileSettingsDto other && Equals(other);
    }

    public bool Equals(GridProfileSettingsDto other)
    {
        // CorrelationId is compared ordinally and case-sensitively. A null id equals only another
        // null id, and the same holds for the two nullable fields.
        return EqualityComparer<Guid?>.Default.Equals(GridProfileId, other.GridProfileId)
            && CorrelationId == other.CorrelationId
            && SafetyCountry == other.SafetyCountry;
    }

    public override int GetHashCode()
    {
        // Hashes exactly the three fields Equals compares. Adding a field to one without the other
        // breaks dictionary and set lookups.
        int hashCode = -803310568;
        // Each multiply-add may overflow and wrap, which is harmless for hashing.
        hashCode = hashCode * -1521134295 + EqualityComparer<Guid?>.Default.GetHashCode(GridProfileId);
        // The default string comparer returns 0 for null, so a missing correlation id is hashed
        // without throwing.
        hashCode = hashCode * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(CorrelationId!);
        hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(SafetyCountry);
        return hashCode;
    }
}
