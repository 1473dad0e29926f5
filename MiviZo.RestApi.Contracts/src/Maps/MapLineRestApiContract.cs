/*
 * Line drawn on the map from required nested vertex arrays, with colour, fill pattern, line type
 * and angle.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapLineRestApiContract : BaseMapElementRestApiContract
{
    [Required]
    public double[][][] Vertices { get; set; } = null!;

    public MapColorsEnum Color { get; set; }

    public FillPatternType FillPattern { get; set; }

    public LineTypeEnum Line { get; set; }
    
    public double Angle {get; set;}

    /// <summary>
    /// Flags for merging, polygon disconnection and, below, analysis display; all default to false
    /// when omitted.
    /// </summary>
    public bool IsMerged { get; set; }

    public bool DisconnectPolygon { get; set; }

    /// <summary>
    /// Является ли Линия мультиграницей и показывать ее в анализе
    /// </summary>
    public bool Analysis { get; set; }
}
