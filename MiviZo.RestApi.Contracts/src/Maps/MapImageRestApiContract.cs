/*
 * Image placed on the map by its vertices, with scale, angle, size factor and an optional file id.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;
using Newtonsoft.Json;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapImageRestApiContract : BaseMapElementRestApiContract
{
    /// <summary>
    /// Newtonsoft.Json neither writes nor reads this property, so Base64 image data never passes
    /// through JSON.
    /// </summary>
    [JsonIgnore]
    public string? ImageBase64 { get; set; }

    [Required]
    public double[] Vertices { get; set; } = null!;

    public double Scale { get; set; }

    /// <summary>
    /// The private setter keeps FileCategory at MapImage for code outside the class.
    /// </summary>
    public FileCategoryEnum FileCategory { get; private set; } = FileCategoryEnum.MapImage;
    public double Angle { get; set; } = 0;

    public Guid? FileId { get; set; }
    public int SizeFactor { get; set; }
}
