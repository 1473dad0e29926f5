/*
 * Pairs an Active Directory group with a user-type description that holds the type, an optional
 * administrator subtype, and role and department inputs.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Contracts.Administration.Users.Form;

namespace DomainServices.Dto.Administration.ActiveDirectory;

public class ActiveDirectoryUserTypeMappingDto
{
    public UserTypeInfoDto UserTypeInfo { get; set; }
    public ActiveDirectoryGroupInfoDto ActiveDirectoryGroup { get; set; }
}

public class UserTypeInfoDto
{
    public TypeOfUserEnum UserType { get; set; }
    public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }
    /// <summary>
    /// Set only through the three-argument constructor.
    /// </summary>
    public bool CanBeAssigned { get; private set; }

    public List<RoleInputContract> Roles { get; set; }

    public List<DepartmentInputContract> Departments { get; set; }

    /// <summary>
    /// Leaves every property at its default, so CanBeAssigned is false and Roles and Departments
    /// are null.
    /// </summary>
    public UserTypeInfoDto()
    {
        
    }

    /// <summary>
    /// CanBeAssigned defaults to true here, unlike the parameterless constructor.
    /// </summary>
    public UserTypeInfoDto(TypeOfUserEnum userType, AdministratorUserSubtypeEnum? administratorUserSubtype = null, bool canBeAssigned = true)
    {
        UserType = userType;
        AdministratorUserSubtype = administratorUserSubtype;
        CanBeAssigned = canBeAssigned;
    }
}
