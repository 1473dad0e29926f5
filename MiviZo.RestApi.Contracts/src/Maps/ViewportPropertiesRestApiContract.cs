/*
 * Map view given as a zoom level and an optional position.
 */
namespace MiviZo.RestApi.Contracts.Maps;

public class ViewportPropertiesRestApiContract
{
    public int Zoom { get; set; }

    public MapPositionRestApiContract? Position { get; set; }
}
