/*
 * Decides for each mission resource whether a new GPS fix should be stored, comparing it with the
 * last fix marked as recorded. ShouldRecord only reads that state, so callers must call
 * MarkRecorded after storing a point; otherwise later fixes keep being compared with an older one.
 * The history lives in a concurrent dictionary on the instance, so only fixes passed through the
 * same instance are compared.
 */
using System.Collections.Concurrent;

namespace DomainServices.Services.Resources.ResourceTracking
{
    public sealed class ResourceTrackGate
    {
        private readonly record struct RecordedPoint(double Latitude, double Longitude, DateTime TimestampUtc);

        private readonly ConcurrentDictionary<Guid, RecordedPoint> lastRecordedByMissionResource = new();

        public bool ShouldRecord(Guid missionResourceId, double latitude, double longitude, DateTime timestampUtc, ResourceTrackingOptions options)
        {
            if (!lastRecordedByMissionResource.TryGetValue(missionResourceId, out var last))
            {
                // A resource with no recorded fix yet always records its first one.
                return true;
            }

            var elapsed = timestampUtc - last.TimestampUtc;
            if (elapsed < TimeSpan.Zero)
            {
                // A fix older than the last recorded one is accepted rather than compared.
                return true;
            }

            if (elapsed.TotalSeconds >= options.MinimumIntervalInSeconds)
            {
                // Enough time or enough distance suffices: with the defaults of 60 s and 10 m, a
                // fix 30 s later and 12 m away is recorded, while one 30 s later and 5 m away is
                // not.
                return true;
            }

            var distance = DistanceInMeters(last, latitude, longitude);
            return distance >= options.MinimumDistanceInMeters;
        }

        public void MarkRecorded(Guid missionResourceId, double latitude, double longitude, DateTime timestampUtc)
        {
            lastRecordedByMissionResource[missionResourceId] = new RecordedPoint(latitude, longitude, timestampUtc);
        }

        /// <summary>
        /// Haversine great-circle distance on a sphere of radius 6,371 km.
        /// </summary>
        private static double DistanceInMeters(RecordedPoint from, double latitude, double longitude)
        {
            const double earthRadiusMeters = 6371000.0;
            var dLat = ToRadians(latitude - from.Latitude);
            var dLon = ToRadians(longitude - from.Longitude);

            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                  + Math.Cos(ToRadians(from.Latitude)) * Math.Cos(ToRadians(latitude))
                  * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);

            var c = 2.0 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1.0 - a));
            return earthRadiusMeters * c;
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
