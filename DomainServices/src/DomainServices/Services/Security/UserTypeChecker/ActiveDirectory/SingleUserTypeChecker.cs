/*
 * Checks for exactly one user type and optional administrator subtype, both fixed by the
 * constructor. IsValid passes when a mapping for that exact pair points at one of the user's
 * groups, and GetUserTypeInfo returns the same pair without departments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Services.Security.UserTypeChecker.ActiveDirectory;

public class SingleUserTypeChecker(TypeOfUserEnum userType, AdministratorUserSubtypeEnum? administratorUserSubtype = null)
    : ActiveDirectoryUserTypeChecker
{
    private TypeOfUserEnum userType = userType;
    private AdministratorUserSubtypeEnum? administratorUserSubtype = administratorUserSubtype;

    /// <summary>
    /// A new one-item list on each access, matching the pair IsValid tests.
    /// </summary>
    public override List<UserTypeInfoDto> ConfigurableUserTypes => new()
        {
            new(userType, administratorUserSubtype,
                true)
        };

    /// <summary>
    /// A null subtype only matches mappings whose subtype is also null.
    /// </summary>
    public override bool IsValid(
        IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups) =>
        this.CheckIsUserTypeValid(
            userType,
            administratorUserSubtype,
            activeDirectoryUserTypeMappingDto,
            userGroups);

    /// <summary>
    /// Ignores userId and the group lists and always returns the configured pair.
    /// </summary>
    public override async Task<UserTypeInfoDto> GetUserTypeInfo(
        Guid? userId,
        IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups) => await Task.FromResult(new UserTypeInfoDto(userType,
        administratorUserSubtype,
        true));
}
