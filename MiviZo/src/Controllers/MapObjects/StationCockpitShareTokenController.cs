namespace MiviZo.Controllers.MapObjects;

/// <summary>
/// Create request for a station cockpit share token.
/// </summary>
public class CreateStationCockpitShareTokenRequest
{
    /// <summary>
    /// Optional department station.
    /// </summary>
    public Guid? DepartmentStationId { get; set; }

    /// <summary>
    /// Raw settings JSON saved together with the token.
    /// </summary>
    public string? SettingsJson { get; set; }

    /// <summary>
    /// Optional expiry in hours from now.
    /// </summary>
    public double? ValidForHours { get; set; }
}

/// <summary>
/// API response for a station cockpit share token.
/// ShareUrl is passed in and not part of the domain entity.
/// DepartmentStationAbbreviation is resolved from DepartmentStation relation.
/// </summary>
public class StationCockpitShareTokenResponse
{
    public Guid Id { get; init; }

    /// <summary>
    /// The null! initialisers only silence nullable warnings. The only constructor always assigns
    /// these properties.
    /// </summary>
    public string Token { get; init; } = null!;

    public string ShareUrl { get; init; } = null!;

    public Guid DepartmentStationId { get; init; }

    /// <summary>
    /// Given abbreviation, or DepartmentStation.Abbreviation as fallback.
    /// </summary>
    public string? DepartmentStationAbbreviation { get; init; }

    public string? CreatedByUserName { get; init; }

    public DateTime DateCreated { get; init; }

    public DateTime? ExpiresAt { get; init; }

    public int UseCount { get; init; }

    public bool IsActive { get; init; }

    /// <summary>
    /// This maps a domain entity to the API shape. The share URL and creator name are not read from
    /// the entity, so the caller must supply them.
    /// </summary>
    public StationCockpitShareTokenResponse(
        DomainModel.Entitites.StationCockpitShareToken entity,
        string shareUrl,
        string? departmentStationAbbreviation,
        string? createdByUserName)
    {
        Id = entity.Id;
        Token = entity.Token;
        ShareUrl = shareUrl;
        DepartmentStationId = entity.DepartmentStationId;
        // An explicitly passed abbreviation wins. Otherwise the DepartmentStation navigation is
        // used. When that navigation is not loaded, the result stays null instead of throwing.
        DepartmentStationAbbreviation = departmentStationAbbreviation ?? entity.DepartmentStation?.Abbreviation;
        CreatedByUserName = createdByUserName;
        DateCreated = entity.DateCreated;
        ExpiresAt = entity.ExpiresAt;
        UseCount = entity.UseCount;
        IsActive = entity.IsActive;
    }
}
