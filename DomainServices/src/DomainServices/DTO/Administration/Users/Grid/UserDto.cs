/*
 * Summary of a user for the grid: id, initials, name, type, deactivation flag and phone.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Administration.Users.Grid;

public class UserDto
{
    public Guid Id { get; set; }
    public string Initials { get; set; }
    public string Name { get; set; }
    public TypeOfUserEnum TypeOfUserEnum { get; set; }
    public bool IsDeactivated { get; set; }
    public string Phone { get; set; }
}
