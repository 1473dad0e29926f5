/*
 * One search hit for a mission resource: when it was detected and for which person index, with an
 * optional position.
 */
using System;

namespace MiviZo.RestApi.Contracts.ResourceSSR
{
    public class ResourceSSRSearchResponseRestApiContract
    {
        public Guid MissionResourceId { get; set; }
        public DateTime DetectionDateTime { get; set; }
        public int PersonIndex { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }
}
