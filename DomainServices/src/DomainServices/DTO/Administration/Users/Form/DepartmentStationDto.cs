/*
 * Describes a department station tied to a role, with a display order and an optional parent id.
 */
using System;

namespace DomainServices.Dto.Administration.Users.Form;

public class DepartmentStationDto
{
    public Guid Id { get; set; }
    public Guid RoleId { get; set; }
    public string Name { get; set; }
    public int Order { get; set; }
    public Guid? ParentId { get; set; }
}
