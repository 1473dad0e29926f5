/*
 * Grid entry for a user's role, with the role name, main-role flag, department station and user
 * id.
 */
using System;

namespace DomainServices.Dto.Administration.Users.Grid;

public class AvailableRoleForUserDto
{
    public bool IsMain { get; set; }
    public string RoleName { get; set; }
    public Guid? DepartmentStationId { get; set; }

    public Guid? UserId { get; set; }
}
