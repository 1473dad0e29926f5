/*
 * One row of the active users grid, built from a user session contract.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;

namespace DomainServices.Contracts.Administration.ActiveUsers.Grid;

public class ActiveUserGridContract : BaseEntityContract
{
    public string Initials { get; set; }
    public EnumContract<TypeOfUserEnum> TypeOfUser { get; set; }
    public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
    public DateTime LastActivityDate { get; set; }
    public string MainDepartmentName { get; set; }
    public string[] OpenMissions { get; set; }
    public string[] Roles { get; set; }
    public string ConnectedServerName { get; set; }

    /// <summary>
    /// Fills only the id, the user type, the administrator subtype, the last activity date and the
    /// server name from the session. Initials, MainDepartmentName, OpenMissions and Roles stay null
    /// until they are set elsewhere.
    /// </summary>
    public ActiveUserGridContract(BaseUserSessionContract user)
    {
        Id = user.UserId;
        TypeOfUser = EnumContract<TypeOfUserEnum>.Get(user.UserType);
        AdministratorUserSubtype = user.AdministratorUserSubtype;
        LastActivityDate = user.LastActivityDate;
        ConnectedServerName = user.ConnectedServerName;
    }
}
