/*
 * Defines how address text is turned into a map location, which may be null.
 */
using MiviZo.MapLocatorServices.Services;
using System.Threading.Tasks;

namespace MiviZo.MapLocatorServices.Interfaces;

public interface IMapLocatorService
{
    Task<MapLocationResultContract?> GetMapLocationFromAddressText(string apiUrl, string addressText);
}
