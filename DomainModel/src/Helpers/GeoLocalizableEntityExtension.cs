/*
 * Decides whether the position of a geo-localizable entity or GeoLocation has changed, and whether
 * a set of entities all share one position. Coordinates are compared within a fixed tolerance and
 * addresses by exact string equality. Every IsPositionDifferent overload uses HasCoordinateChanged
 * for both axes plus that address check.
 */
using DomainModel.Common;
using DomainModel.Common.Entities.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainModel.Helpers
{
    public static class GeoLocalizableEntityExtension
    {
        /// <summary>
        /// The largest difference in latitude or longitude still treated as the same position:
        /// 45.0000005 against 45.0 counts as equal, while 45.000002 does not.
        /// </summary>
        private const double AccuracyOfCoordinates = 0.000001;

        public static bool IsPositionDifferent(this IGeoLocalizableEntity geoLocalizableEntity, IGeoLocalizableEntity geoLocalizableEntityToCompare)
        {
            // Wraps the other entity's map coordinates and address in a GeoLocation, so the
            // comparison in the next overload is reused.
            return geoLocalizableEntity.IsPositionDifferent(new GeoLocation(
                geoLocalizableEntityToCompare.MapLongitude,
                geoLocalizableEntityToCompare.MapLatitude,
                geoLocalizableEntityToCompare.MapAddress));
        }

        public static bool IsPositionDifferent(this IGeoLocalizableEntity geoLocalizableEntity, GeoLocation newLocation)
        {
            if (HasCoordinateChanged(geoLocalizableEntity.MapLatitude, newLocation.Latitude) ||
                HasCoordinateChanged(geoLocalizableEntity.MapLongitude, newLocation.Longitude) ||
                geoLocalizableEntity.MapAddress != newLocation.Address)
            {
                return true;
            }

            return false;
        }
        public static bool IsPositionDifferent(this GeoLocation newLocationOld, GeoLocation newLocation)
        {
            if (HasCoordinateChanged(newLocationOld.Latitude, newLocation.Latitude) ||
                HasCoordinateChanged(newLocationOld.Longitude, newLocation.Longitude) ||
                newLocationOld.Address != newLocation.Address)
            {
                return true;
            }

            return false;
        }

        public static bool AreAllPositionsEqual(IEnumerable<IGeoLocalizableEntity> entities)
        {
            // A null or empty set counts as all equal.
            if (entities == null || entities.Count() == 0)
            {
                return true;
            }

            // A missing coordinate is replaced by double.MaxValue. A mix of set and missing values
            // therefore gives a huge spread and returns false, while all missing values give zero
            // spread.
            var minMapLatitude = entities.Min(x => x.MapLatitude == null ? double.MaxValue : x.MapLatitude.Value);
            var maxMapLatitude = entities.Max(x => x.MapLatitude == null ? double.MaxValue : x.MapLatitude.Value);
            var minMapLongitude = entities.Min(x => x.MapLongitude == null ? double.MaxValue : x.MapLongitude.Value);
            var maxMapLongitude = entities.Max(x => x.MapLongitude == null ? double.MaxValue : x.MapLongitude.Value);

            // Addresses must reduce to exactly one distinct value, and null counts as a value.
            return entities.Select(x => x.MapAddress).Distinct().Count() == 1
                && Math.Abs(maxMapLatitude - minMapLatitude) <= AccuracyOfCoordinates
                && Math.Abs(maxMapLongitude - minMapLongitude) <= AccuracyOfCoordinates;
        }

        /// <summary>
        /// Only a move to a non-null value counts. Null to a value is a change; a value to null and
        /// null to null are not; two values differ only when they are more than
        /// AccuracyOfCoordinates apart.
        /// </summary>
        private static bool HasCoordinateChanged(double? oldCoordinate, double? newCoordinate)
        {
            return (oldCoordinate == null && newCoordinate != null) ||
                   (oldCoordinate != null && newCoordinate != null && Math.Abs(oldCoordinate.Value - newCoordinate.Value) > AccuracyOfCoordinates);
        }
    }
}
