/*
 * Puts a planned time of day onto the current UTC date as a UTC DateTime, or returns null when no
 * time is given. Days and milliseconds are dropped, so 1.02:30:15.500 becomes 02:30:15 today.
 */
using System;

namespace Common
{
    public static class ResourceDateTimeHelper
    {
        public static DateTime? GetPlannedArrivalDateTime(TimeSpan? plannedArrivalTime)
        {
            if (!plannedArrivalTime.HasValue)
            {
                return null;
            }

            return new DateTime(
                DateTime.UtcNow.Year,
                DateTime.UtcNow.Month,
                DateTime.UtcNow.Day,
                plannedArrivalTime.Value.Hours,
                plannedArrivalTime.Value.Minutes,
                plannedArrivalTime.Value.Seconds,
                DateTimeKind.Utc);
        }
    }
}
