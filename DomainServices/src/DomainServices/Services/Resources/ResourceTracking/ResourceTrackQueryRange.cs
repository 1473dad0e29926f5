/*
 * Builds the UTC window for a track query by intersecting the requested range with the mission's
 * span, then capping the end at now and the length at a configured number of days.
 */
namespace DomainServices.Services.Resources.ResourceTracking
{
    public readonly record struct ResourceTrackQueryRange(DateTime FromUtc, DateTime ToUtc)
    {
        /// <summary>
        /// Empty when the end is not after the start, for example when the mission ended before the
        /// requested start.
        /// </summary>
        public bool IsEmpty
        {
            get { return ToUtc <= FromUtc; }
        }

        public static ResourceTrackQueryRange Resolve(
            DateTime? requestedFromUtc,
            DateTime? requestedToUtc,
            DateTime? missionStartUtc,
            DateTime? missionEndUtc,
            int maximumRangeInDays,
            DateTime nowUtc)
        {
            var requestedFrom = AsUtc(requestedFromUtc);
            var missionStart = AsUtc(missionStartUtc);
            var requestedTo = AsUtc(requestedToUtc);
            var missionEnd = AsUtc(missionEndUtc);

            var from = Latest(requestedFrom, missionStart);
            // With neither a requested end nor a mission end, the window runs up to now.
            var to = Earliest(requestedTo, missionEnd) ?? nowUtc;
            if (to > nowUtc)
            {
                to = nowUtc;
            }

            // A zero or negative day limit is treated as one day.
            var configuredMaximum = TimeSpan.FromDays(Math.Max(1, maximumRangeInDays));
            from ??= to - configuredMaximum;
            // With a 31-day limit, a missing start becomes 31 days before the end, and a 90-day
            // span keeps only its last 31 days.
            if (to - from.Value > configuredMaximum)
            {
                from = to - configuredMaximum;
            }

            return new ResourceTrackQueryRange(from.Value, to);
        }

        private static DateTime? AsUtc(DateTime? value)
        {
            // Unspecified times are taken to be UTC already and only relabeled, while local times
            // are converted.
            return value?.Kind switch
            {
                null => null,
                DateTimeKind.Utc => value,
                DateTimeKind.Local => value.Value.ToUniversalTime(),
                _ => DateTime.SpecifyKind(value.Value, DateTimeKind.Utc)
            };
        }

        /// <summary>
        /// Null means no bound, so the other value wins; Earliest below works the same way with the
        /// minimum.
        /// </summary>
        private static DateTime? Latest(DateTime? left, DateTime? right)
        {
            if (left == null) return right;
            if (right == null) return left;
            return left > right ? left : right;
        }

        private static DateTime? Earliest(DateTime? left, DateTime? right)
        {
            if (left == null) return right;
            if (right == null) return left;
            return left < right ? left : right;
        }
    }
}
