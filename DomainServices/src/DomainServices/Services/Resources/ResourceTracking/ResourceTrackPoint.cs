/*
 * A flat, mutable record of one fix, carrying its site, resource, mission-resource and mission
 * identifiers, a UTC time, and latitude and longitude in degrees.
 */
namespace DomainServices.Services.Resources.ResourceTracking
{
    /// <summary>
    /// A GPS reading for a mission resource.
    /// </summary>
    public sealed class ResourceTrackPoint
    {
        public Guid SiteId { get; set; }
        public Guid ResourceId { get; set; }
        public Guid MissionResourceId { get; set; }
        public Guid MissionId { get; set; }
        public DateTime TimestampUtc { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string? Source { get; set; }
    }
}
