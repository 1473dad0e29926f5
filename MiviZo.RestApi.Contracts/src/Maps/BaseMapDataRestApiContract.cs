/*
 * Basemap settings attached to a map; every property is marked Required.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class BaseMapDataRestApiContract
{
    /// <summary>
    /// Required never fails on non-nullable value types such as this Guid, the enum, the ints and
    /// the bool, because they cannot be null; an omitted value keeps its default.
    /// </summary>
    [Required]
    public Guid ClientId { get; set; }

    [Required]
    public BaseMapType BasemapType { get; set; }

    [Required]
    public string FileName { get; set; } = null!;

    [Required]
    public string Title { get; set; } = null!;

    [Required]
    public string Url { get; set; } = null!;

    [Required]
    public int Opacity { get; set; }

    [Required]
    public int Index { get; set; }

    [Required]
    public bool Visible { get; set; }

    [Required]
    public string Type { get; set; } = null!;
}
