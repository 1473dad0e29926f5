/*
 * Highlighted map area given by required nested vertex arrays, with an angle and a colour.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapHighlightRestApiContract : BaseMapElementRestApiContract
{
    [Required]
    public double[][][] Vertices { get; set; } = null!;
    
    public double Angle { get; set; }

    public MapColorsEnum Color { get; set; }
}
