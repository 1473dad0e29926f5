/*
 * User account data: name, initials, user type with an optional administrator subtype, and id
 * lists for department stations, roles, resource roles and resource types.
 */
using MiviZo.RestApi.Contracts.Base;
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.User;

public class UserRestApiContract : BaseRestApiContract
{
    public string Name { get; set; }
    public string Initials { get; set; }
    public List<Guid> DepartmentStationIds { get; set; }
    public List<Guid> RoleIds { get; set; } // Roles
    public List<Guid> ResourceRoleIds { get; set; }
    public List<Guid> ResourceTypeIds { get; set; }
    public TypeOfUserEnum TypeOfUser { get; set; } //Admin, Responsible or Mission Planner
    /// <summary>
    /// Null when no administrator subtype is given.
    /// </summary>
    public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
}
