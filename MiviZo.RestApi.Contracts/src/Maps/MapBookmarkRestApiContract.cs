/*
 * Saved map view with a required name, a zoom level and an optional miniature string.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapBookmarkRestApiContract
{
    public Guid? Id { get; set; }

    [Required]
    public string Name { get; set; } = null!;

    /// <summary>
    /// Range checks only run when a value is present, so a null longitude or latitude passes
    /// validation.
    /// </summary>
    [Range(-180, 180)]
    public double? Longitude { get; set; }

    [Range(-90, 90)]
    public double? Latitude { get; set; }

    public int Zoom { get; set; }
    
    public string? Miniature { get; set; }
}
