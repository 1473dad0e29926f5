/*
 * Map position given by coordinates, an address, or both; any part may be null.
 */
namespace DomainServices.Contracts.Common;

public class LocationContract
{
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public string? MapAddress { get; set; }

    /// <summary>
    /// True pokud je nastavená buď adresa na mapě nebo souřadnice
    /// </summary>
    public bool HasAddressSet => !String.IsNullOrEmpty(this.MapAddress) || this.MapLongitude.HasValue || this.MapLatitude.HasValue;

    /// <summary>
    /// HasAddressSet is true as soon as a non-empty address or a single coordinate is present, so a
    /// lone latitude already counts.
    /// </summary>
    public LocationContract(double? mapLatitude, double? mapLongitude, string? mapAddress)
    {
        this.MapLatitude = mapLatitude;
        this.MapLongitude = mapLongitude;
        this.MapAddress = mapAddress;
    }

    public LocationContract()
    {
    }
}
