/*
 * Text placed on the map with required text and anchor vertices, text and background colours, an
 * optional link and styling values.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapTextRetApiContract : BaseMapElementRestApiContract
{
    public double Transparency { get; set; } = 0;

    [Required]
    public string Text { get; set; } = null!;

    [Required]
    public double[] Vertices { get; set; } = null!;

    public MapColorsEnum Color { get; set; }

    public MapColorsEnum BackgroundColor { get; set; }

    /// <summary>
    /// Font size defaults to 12, and transparency and angle default to 0, when not set.
    /// </summary>
    public double FontSize { get; set; } = 12;
    
    public string? Url { get; set; }

    public double Angle { get; set; } = 0;
}
