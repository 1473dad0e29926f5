/*
 * Query keys for a resource's GPS position within a mission and site.
 */
using System;

namespace Contracts.Mission.Resources;

public class GetGPSPositionContract
{
    public Guid ResourceId { get; set; }
    public Guid MissionId { get; set; }
    public Guid SiteId { get; set; }
}
