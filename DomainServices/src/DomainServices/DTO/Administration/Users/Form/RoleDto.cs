/*
 * Identifies a role by id, name and short description.
 */
using System;

namespace DomainServices.Dto.Administration.Users.Form;

public class RoleDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string ShortDescription { get; set; }
}
