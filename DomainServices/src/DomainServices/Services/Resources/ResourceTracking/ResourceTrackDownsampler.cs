/*
 * Thins a GPS track with an iterative Douglas–Peucker pass. A stack of index sections replaces
 * recursion. Each section keeps the interior point furthest from its chord if that point lies
 * beyond the tolerance, then splits there into two new sections. Kept points are copied out in
 * their original order, and distances come from a flat local projection scaled at the first
 * point's latitude.
 */
namespace DomainServices.Services.Resources.ResourceTracking
{
    public static class ResourceTrackDownsampler
    {
        private const double MetersPerDegreeLatitude = 110540.0;
        private const double MetersPerDegreeLongitudeAtEquator = 111320.0;

        public static IReadOnlyList<ResourceTrackPoint> Simplify(IReadOnlyList<ResourceTrackPoint> points, double toleranceInMeters)
        {
            // With a zero or negative tolerance, or with two or fewer points (including an empty
            // list), the same input list is handed back unchanged rather than a new one.
            if (toleranceInMeters <= 0 || points.Count <= 2)
            {
                return points;
            }

            // One flag per input point; the first and last points are always kept, so the result
            // never loses the track's ends.
            var keep = new bool[points.Count];
            keep[0] = true;
            keep[^1] = true;
            var pendingSections = new Stack<(int Start, int End)>();
            pendingSections.Push((0, points.Count - 1));
            // A single reference latitude for the whole track gives every distance the same
            // east-west scale.
            var referenceLatitude = points[0].Latitude;

            while (pendingSections.Count > 0)
            {
                var section = pendingSections.Pop();
                // A section whose ends are adjacent has no interior point to test.
                if (section.End <= section.Start + 1)
                {
                    continue;
                }

                var furthestIndex = -1;
                // Starting from the tolerance means only points strictly beyond it can be chosen;
                // on equal distances the earlier index wins, because later ties are skipped.
                var furthestDistance = toleranceInMeters;
                for (var index = section.Start + 1; index < section.End; index++)
                {
                    var distance = PerpendicularDistanceInMeters(
                        points[index],
                        points[section.Start],
                        points[section.End],
                        referenceLatitude);
                    if (distance <= furthestDistance)
                    {
                        continue;
                    }

                    furthestDistance = distance;
                    furthestIndex = index;
                }

                // No interior point exceeds the tolerance, so every interior point of this section
                // stays dropped.
                if (furthestIndex < 0)
                {
                    continue;
                }

                keep[furthestIndex] = true;
                // Both halves share the split point, which is already flagged as kept.
                pendingSections.Push((section.Start, furthestIndex));
                pendingSections.Push((furthestIndex, section.End));
            }

            var simplified = new List<ResourceTrackPoint>(points.Count);
            for (var index = 0; index < points.Count; index++)
            {
                if (keep[index])
                {
                    simplified.Add(points[index]);
                }
            }

            return simplified;
        }

        private static double PerpendicularDistanceInMeters(
            ResourceTrackPoint point,
            ResourceTrackPoint lineStart,
            ResourceTrackPoint lineEnd,
            double referenceLatitude)
        {
            // East-west meters per degree shrink with the cosine of latitude; at 60 degrees, cos
            // is 0.5, so one degree of longitude counts as 55,660 m.
            var metersPerDegreeLongitude = MetersPerDegreeLongitudeAtEquator * Math.Cos(referenceLatitude * Math.PI / 180.0);

            var pointX = (point.Longitude - lineStart.Longitude) * metersPerDegreeLongitude;
            var pointY = (point.Latitude - lineStart.Latitude) * MetersPerDegreeLatitude;
            var lineX = (lineEnd.Longitude - lineStart.Longitude) * metersPerDegreeLongitude;
            var lineY = (lineEnd.Latitude - lineStart.Latitude) * MetersPerDegreeLatitude;
            var lineLengthSquared = lineX * lineX + lineY * lineY;
            // When start and end coincide there is no line, so the plain distance from the start
            // point is used.
            if (lineLengthSquared <= 0)
            {
                return Math.Sqrt(pointX * pointX + pointY * pointY);
            }

            // The cross product's magnitude divided by the chord length gives the distance to the
            // infinite line through both ends, not to the segment, so points past an end are
            // measured to the extended line.
            var cross = Math.Abs(pointX * lineY - pointY * lineX);
            return cross / Math.Sqrt(lineLengthSquared);
        }
    }
}
