/*
 * Builds the JSON form of a URL layer: the copy constructor copies each public property of
 * MapUrlLayerRestApiContract by reflection.
 */
namespace MiviZo.RestApi.Contracts.Maps.Layer;

public class MapUrlLayerJsonContract : MapUrlLayerRestApiContract
{
    /// <summary>
    /// Status 2 and RefreshInterval 0 come from initializers and stay unchanged by the copy, since
    /// neither belongs to the base contract.
    /// </summary>
    public int Status { get; set; } = 2;

    public int RefreshInterval { get; set; } = 0;

    public MapUrlLayerJsonContract()
    {
    }

    public MapUrlLayerJsonContract(MapUrlLayerRestApiContract mapUrlLayerRestApiContract)
    {
        var properties = typeof(MapUrlLayerRestApiContract).GetProperties();
        foreach (var propertyInfo in properties)
        {
            propertyInfo.SetValue(this, propertyInfo.GetValue(mapUrlLayerRestApiContract));
        }
    }
}
