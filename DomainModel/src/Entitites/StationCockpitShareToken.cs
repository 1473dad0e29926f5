/*
 * Records a share token for a department station, together with its creator, optional JSON
 * settings, a use counter, an optional expiry and an active flag.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel.Common.Entities.Abstractions;
using Framework.DataAccess.Entities;

namespace DomainModel.Entitites;

public class StationCockpitShareToken : SitedEntity
{
    [Required]
    [MaxLength(500)]
    public string Token { get; set; }

    [Required]
    [ForeignKey(nameof(DepartmentStation))]
    public Guid DepartmentStationId { get; set; }

    [Newtonsoft.Json.JsonIgnore]
    public DepartmentStation DepartmentStation { get; set; }

    public string SettingsJson {  get; set; }

    [Required]
    public Guid CreatedByUserId { get; set; }

    public int UseCount { get; set; }

    public DateTime? ExpiresAt { get; set; }

    /// <summary>
    /// The initializer sets this to true, so a new token starts active until it is switched off.
    /// </summary>
    public bool IsActive { get; set; } = true;
}
