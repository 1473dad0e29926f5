/*
 * Fields shared by sublayer nodes: a Guid ClientId, a string Id, visibility, descriptive texts,
 * and popup and label switches.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class MapBaseSubLayerRestApiContract
{
    public Guid ClientId { get; set; }

    public string Id { get; set; } = null!;

    public bool Visible { get; set; }

    public string? Description { get; set; }

    public string? Title { get; set; }
    
    public bool PopupEnabled { get; set; }
    
    public bool LabelsVisible { get; set; }
}
