/*
 * Geocodes address text against the locator at the given URL and returns the highest-scoring
 * candidate's display point as latitude and longitude, or null when there is none.
 */
using MiviZo.MapLocatorServices.Interfaces;
using Esri.ArcGISRuntime.Tasks.Geocoding;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MiviZo.MapLocatorServices.Services
{
    public class ArcgisMapLocatorService : IMapLocatorService
    {
        public async Task<MapLocationResultContract?> GetMapLocationFromAddressText(string apiUrl, string addressText)
        {
            using var locatorTask = await LocatorTask.CreateAsync(new Uri(apiUrl));

            // If no candidates are returned, FirstOrDefault gives null, and the check below turns
            // that into a null result.
            var addressCandiate = (await locatorTask.GeocodeAsync(addressText)).OrderByDescending(x => x.Score).FirstOrDefault();

            if (addressCandiate?.DisplayLocation != null)
            {
                // Y is passed as latitude and X as longitude, matching the constructor's order.
                return new MapLocationResultContract(addressCandiate.DisplayLocation.Y, addressCandiate.DisplayLocation.X);
            }

            return null;
        }
    }
}
