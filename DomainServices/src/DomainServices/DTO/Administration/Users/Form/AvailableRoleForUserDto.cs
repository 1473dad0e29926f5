/*
 * Assigns one role to a user in the form, optionally scoped to a department, and flags whether it
 * is the main role.
 */
using System;

namespace DomainServices.Dto.Administration.Users.Form;

public class AvailableRoleForUserDto
{
    public bool IsMain { get; set; }
    public Guid? RoleId { get; set; }
    public Guid? DepartmentId { get; set; }

    public AvailableRoleForUserDto()
    {
    }

    /// <summary>
    /// Requires a role id here, even though the property itself is nullable.
    /// </summary>
    public AvailableRoleForUserDto(Guid roleId, Guid? departmentId, bool isMain)
    {
        RoleId = roleId;
        DepartmentId = departmentId;
        IsMain = isMain;
    }
}
