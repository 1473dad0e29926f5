/*
 * Base for checkers that decide whether a user's Active Directory groups grant a user type and
 * what type info to return. Subclasses list the types they can configure, test them with IsValid
 * and build the result in GetUserTypeInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Services.Security.UserTypeChecker.ActiveDirectory;

public abstract class ActiveDirectoryUserTypeChecker
{
    public abstract List<UserTypeInfoDto> ConfigurableUserTypes { get; }

    public abstract bool IsValid(IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups);

    public abstract Task<UserTypeInfoDto> GetUserTypeInfo(
        Guid? userId,
        IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups);

    /// <summary>
    /// True when some mapping has exactly this type and subtype (a null subtype matches only null)
    /// and its group's Sid is one of the user's groups, e.g. a Doctor mapping to group S1 and
    /// userGroups containing S1.
    /// </summary>
    protected bool CheckIsUserTypeValid(
        TypeOfUserEnum userType,
        AdministratorUserSubtypeEnum? administratorUserSubtype,
        IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups) => activeDirectoryUserTypeMappingDto.Any(x =>
        x.UserTypeInfo.UserType == userType &&
        x.UserTypeInfo.AdministratorUserSubtype == administratorUserSubtype &&
        userGroups.Any(g => g.Sid == x.ActiveDirectoryGroup.Sid));
}
