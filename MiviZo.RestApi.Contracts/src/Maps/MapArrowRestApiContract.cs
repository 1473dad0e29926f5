/*
 * Arrow drawn on the map from required nested vertex arrays, with a colour and a line style.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapArrowRestApiContract : BaseMapElementRestApiContract
{
    [Required]
    public double[][][] Vertices { get; set; } = null!;

    public MapColorsEnum Color { get; set; }
    
    public LineTypeEnum Line { get; set; }
}
