namespace MiviZo.RestApi.Contracts.Maps.Layer;

/// <summary>
/// Properties shared by all map layers. Index sets the drawing order.
/// </summary>
public class MapBaseLayerRestApiContract
{
    public Guid ClientId { get; set; }

    public string Type { get; set; } = null!;
    
    /// <summary>
    /// Режим видимости слоя.
    /// view мод, base64 слои видимы.
    /// edit мод, base64 слои не видимы.
    /// </summary>
    public bool Visible { get; set; }

    public double Opacity { get; set; }

    public string Url { get; set; } = null!;

    public string? Description { get; set; }

    public string? Title { get; set; }

    public int Index { get; set; }
    public bool PopupEnabled { get; set; }
}
