/*
 * Builds the JSON form of a portal layer: the copy constructor copies each public property of
 * MapArcgisPortalLayerRestApiContract by reflection, then takes PortalId as Id and adds a hidden
 * basemap.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class MapArcgisPortalLayerJsonContract : MapArcgisPortalLayerRestApiContract
{
    public string? Id { get; set; }

    /// <summary>
    /// Hides the inherited Basemap, so the copy constructor fills both: the inherited one with the
    /// source object, and this one with a new hidden copy.
    /// </summary>
    public BasemapJsonContract? Basemap { get; set; }
    
    /// <summary>
    /// These zoom and refresh defaults of 500, 2000 and 100 survive the copy constructor, because
    /// its loop only covers base-contract properties.
    /// </summary>
    public int ZoomIn { get; set; } = 500;

    public int ZoomOut { get; set; } = 2000;
    
    public int RefreshRate { get; set; } = 100;

    public MapArcgisPortalLayerJsonContract()
    {
    }

    public MapArcgisPortalLayerJsonContract(MapArcgisPortalLayerRestApiContract mapArcgisPortalLayerRestApiContract)
    {
        var properties = typeof(MapArcgisPortalLayerRestApiContract).GetProperties();
        foreach (var propertyInfo in properties)
        {
            propertyInfo.SetValue(this, propertyInfo.GetValue(mapArcgisPortalLayerRestApiContract));
        }

        Id = mapArcgisPortalLayerRestApiContract.PortalId;
        if (mapArcgisPortalLayerRestApiContract.Basemap is not null)
        {
            Basemap = new BasemapJsonContract
            {
                Id = mapArcgisPortalLayerRestApiContract.Basemap.Id,
                Title = mapArcgisPortalLayerRestApiContract.Basemap.Title,
                Visible = false
            };
        }
    }
}
