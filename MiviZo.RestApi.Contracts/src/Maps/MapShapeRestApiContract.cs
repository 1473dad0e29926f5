/*
 * Shape drawn on the map: a shape type and vertex arrays, with styling, an analysis flag and an
 * angle.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapShapeRestApiContract : BaseMapElementRestApiContract
{
    /// <summary>
    /// Required never fails on a non-nullable enum, so an omitted ShapeType holds the enum's zero
    /// value.
    /// </summary>
    [Required]
    public ShapeTypeEnum ShapeType { get; set; }

    [Required]
    public double[][][] Vertices { get; set; } = null!;

    public MapColorsEnum Color { get; set; }

    public FillPatternType FillPattern { get; set; }

    public LineTypeEnum Line { get; set; }

    /// <summary>
    /// Является ли фигура сигнатурой анализа 
    /// </summary>
    public bool Analysis { get; set; }

    public double Angle {get; set;}
}
