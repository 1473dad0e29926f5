/*
 * Basemap reference with an optional id and title.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class BasemapContract
{
    public string? Id { get; set; }

    public string? Title { get; set; }
}
