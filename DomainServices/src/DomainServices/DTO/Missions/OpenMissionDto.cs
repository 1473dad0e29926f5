/*
 * Names a mission together with a list of role ids.
 */
using System;
using System.Collections.Generic;

namespace DomainServices.Dto.Missions;

public class OpenMissionDto
{
    public Guid MissionId { get; set; }

    public List<Guid> RolesIds { get; set; }
}
