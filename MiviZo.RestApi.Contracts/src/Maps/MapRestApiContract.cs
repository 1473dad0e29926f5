/*
 * Map record with a required name and map type and optional basemap settings; Id and ExternalId
 * come from the base class.
 */
using System.ComponentModel.DataAnnotations;
using MiviZo.RestApi.Contracts.Base;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapRestApiContract : BaseRestApiContract
{
    [Required]
    public string Name { get; set; } = null!;

    [Required]
    public MapType MapType { get; set; }

    public BaseMapDataRestApiContract? BasemapData { get; set; }
}
