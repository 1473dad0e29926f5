/*
 * Parameters of a dispersion figure on the map; all but two are marked Required.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapDispersionAttributesRestApiContract
{
    /// <summary>
    /// The position is given as strings, unlike the start and end points, which are double arrays.
    /// </summary>
    [Required]
    public string Longitude { get; set; } = null!;

    [Required]
    public string Latitude { get; set; } = null!;
    
    [Required]
    public double[] StartPoint { get; set; } = null!;

    [Required]
    public double[] EndPoint { get; set; } = null!;

    /// <summary>
    /// Required never fails on these double and bool values, since they cannot be null; an omitted
    /// value stays 0 or false.
    /// </summary>
    [Required]
    public double Height1 { get; set; }

    [Required]
    public double Height2 { get; set; }

    [Required]
    public double Height3 { get; set; }

    [Required]
    public double GapeAngle { get; set; }

    [Required]
    public double Radius0 { get; set; }

    [Required]
    public double DirectionAngle { get; set; }

    [Required]
    public bool DrawCircle { get; set; }

    public bool AutoAdjustmentWithWindDirection { get; set; }

    [Required]
    public double EsriToRealDistanceRatio { get; set; }

    /// <summary>
    /// Not marked Required, so an omitted CoordinateType takes the enum's zero value.
    /// </summary>
    public CoordinatesTypesEnum CoordinateType { get; set; }
}
