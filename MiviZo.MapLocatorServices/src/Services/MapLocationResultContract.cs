/*
 * Holds a geocoded point whose coordinates are set only through the constructor, which takes
 * latitude before longitude.
 */
namespace MiviZo.MapLocatorServices.Services;

public class MapLocationResultContract
{
    public double Longitude { get; private set; }
    public double Latitude { get; private set; }

    public MapLocationResultContract(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
    }
}
