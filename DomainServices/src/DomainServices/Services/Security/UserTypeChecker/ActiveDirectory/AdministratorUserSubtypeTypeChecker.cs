/*
 * Grants the Administrator type when the user's groups map to any of five administrator subtypes.
 * GetUserTypeInfo merges every matched subtype into one value and assigns all department stations
 * to the user. It needs at least one match, so IsValid should pass before it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Security.UserTypeChecker.ActiveDirectory;

public class AdministratorUserSubtypeTypeChecker : ActiveDirectoryUserTypeChecker
{
    private readonly IRepository<DepartmentStation> departmentStationRepository;

    public AdministratorUserSubtypeTypeChecker(
        IRepository<DepartmentStation> departmentStationRepository)
    {
        this.departmentStationRepository = departmentStationRepository;
    }

    /// <summary>
    /// Builds a new list on each access; every entry carries a subtype, which the Value access in
    /// GetUserTypeInfo relies on.
    /// </summary>
    public override List<UserTypeInfoDto> ConfigurableUserTypes => new()
        {
            new(TypeOfUserEnum.Administrator,
                AdministratorUserSubtypeEnum.Doctor,
                true),
            new(TypeOfUserEnum.Administrator,
                AdministratorUserSubtypeEnum.SystemAdministrator,
                true),
            new(TypeOfUserEnum.Administrator,
                AdministratorUserSubtypeEnum.DepartmentAdministrator,
                true),
            new(TypeOfUserEnum.Administrator,
                AdministratorUserSubtypeEnum.SecurityAdmin,
                true),
            new(TypeOfUserEnum.Administrator,
                AdministratorUserSubtypeEnum.ServiceAdmin,
                true)
        };

    /// <summary>
    /// True as soon as one of the five subtypes passes CheckIsUserTypeValid.
    /// </summary>
    public override bool IsValid(
        IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups) => ConfigurableUserTypes.Any(x =>
        CheckIsUserTypeValid(x.UserType, x.AdministratorUserSubtype, activeDirectoryUserTypeMappingDto, userGroups));

    public override async Task<UserTypeInfoDto> GetUserTypeInfo(
        Guid? userId,
        IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups)
    {
        // Combines the matched subtypes with bitwise OR, e.g. groups mapped to Doctor and
        // SecurityAdmin give Doctor | SecurityAdmin; Aggregate has no seed, so it throws
        // InvalidOperationException when nothing matches.
        var aggregatedSubtype = ConfigurableUserTypes
            .Where(x => CheckIsUserTypeValid(x.UserType, x.AdministratorUserSubtype, activeDirectoryUserTypeMappingDto, userGroups))
            .Select(x => x.AdministratorUserSubtype!.Value)
            .Aggregate((u, x) => u | x);
        
        // Every department station becomes selected and none is marked main.
        var departments = departmentStationRepository.GetAll().Select(x => new DepartmentInputContract
        {
            Id = x.Id,
            IsSelected = true,
            IsMain = false
        }).ToList();

        // Task.FromResult wraps the result because the method does no awaited work of its own.
        return await Task.FromResult(new UserTypeInfoDto(TypeOfUserEnum.Administrator,
            aggregatedSubtype,
            true)
        {
            Departments = departments
        });
    }
}
