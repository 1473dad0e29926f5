/*
 * One sharing entry: an optional department station or organogram area, and whether access is
 * full.
 */
using System;

namespace DomainServices.Dto.Missions;

public class MissionShareConfigurationDto
{
    public Guid? DepartmentStationId { get; set; }
    public Guid? OrganogramAreaId { get; set; }
    public bool HasFullAccess { get; set; }
}
