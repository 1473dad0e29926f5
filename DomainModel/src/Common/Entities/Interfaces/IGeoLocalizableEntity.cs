/*
 * Map position contract: longitude, latitude and address are read-only here, so through this
 * interface they change only via SetMapPosition with a GeoLocation.
 */
using Framework.DataAccess.Entities;
using Newtonsoft.Json;


namespace DomainModel.Common.Entities.Interfaces
{
    public interface IGeoLocalizableEntity
    {
        double? MapLongitude { get; }
        double? MapLatitude { get; }
        string MapAddress { get; }

        void SetMapPosition(GeoLocation geoLocation);
    }
}
