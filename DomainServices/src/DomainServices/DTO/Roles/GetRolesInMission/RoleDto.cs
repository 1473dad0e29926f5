/*
 * Id and name of a role, as listed for a mission.
 */
using System;

namespace DomainServices.Dto.Roles.GetRolesInMission;

public class RoleDto 
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
