/*
 * Map marker for a person found in an SSR search result. It ties mission, result, mission resource
 * and site ids to the resource name, the person index, non-nullable coordinates and the detection
 * time.
 */
using System;

namespace DomainServices.Dto.Resources;

public class SSRPersonFoundMarkerDto
{
    public Guid MissionId { get; set; }
    public Guid SSRResultId { get; set; }
    public Guid MissionResourceId { get; set; }
    public Guid SiteId { get; set; }
    public string MissionResourceName { get; set; }
    public int PersonIndex { get; set; }

    public double MapLongitude { get; set; }
    public double MapLatitude { get; set; }

    public DateTime DetectionDateTime { get; set; }
}
