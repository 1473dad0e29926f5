using MiviZo.RestApi.Contracts.Base;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Department;

/// <summary>
/// Подразделение
/// </summary>
public class DepartmentRestApiContract : BaseRestApiContract
{
    /// <summary>
    /// Наименование подразделения
    /// </summary>
    [Required]
    public string Name { get; set; } = null!;

    /// <summary>
    /// Аббревиатура подразделения
    /// </summary>
    [Required]
    public string Abbreviation { get; set; } = null!;

    /// <summary>
    /// Accessible in other departments
    /// </summary>
    public bool ExternalMissionOwner { get; set; }

    /// <summary>
    /// Whether this department may see missions owned by other departments.
    /// </summary>
    public bool SharedAccessToExternalMissions { get; set; }

    public string? MapAddress { get; set; }

    public bool IsMain { get; set; }

    /// <summary>
    /// Phone number
    /// </summary>
    public string? Phone { get; set; }

    /// <summary>
    /// Map latitude
    /// </summary>
    public double? MapLatitude { get; set; }

    /// <summary>
    /// Map longitude
    /// </summary>
    public double? MapLongitude { get; set; }
    
    /// <summary>
    /// External Id
    /// </summary>
    public string? ExternalId { get; set; }
}
