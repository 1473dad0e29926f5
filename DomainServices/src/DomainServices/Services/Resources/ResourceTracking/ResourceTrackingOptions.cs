/*
 * Tunable thresholds for track handling; the gate reads the minimum distance and interval, and the
 * day limit and tolerance match parameters of the range resolver and downsampler.
 */
namespace DomainServices.Services.Resources.ResourceTracking
{
    public sealed class ResourceTrackingOptions
    {
        public const string SectionName = "ResourceTracking";

        public double MinimumDistanceInMeters { get; set; } = 10.0;
        public int MinimumIntervalInSeconds { get; set; } = 60;
        public int MaximumQueryRangeInDays { get; set; } = 31;
        public double DownsampleToleranceInMeters { get; set; } = 5.0;
    }
}
