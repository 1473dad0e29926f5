/*
 * Checks for the User type with no subtype, reusing SingleUserTypeChecker, then fills the result
 * with every department station, each selected and none marked main.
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

public class MainUserChecker(IRepository<DepartmentStation> departmentStationRepository) : SingleUserTypeChecker(TypeOfUserEnum.User)
{
    public override async Task<UserTypeInfoDto> GetUserTypeInfo(
        Guid? userId,
        IList<ActiveDirectoryUserTypeMappingDto> activeDirectoryUserTypeMappingDto,
        IList<ActiveDirectoryGroupInfoDto> userGroups)
    {
        // The base result carries the User type with a null subtype.
        var res = await base.GetUserTypeInfo(userId, activeDirectoryUserTypeMappingDto, userGroups);
        // Replaces the base result's Departments with one entry per department station.
        res.Departments = departmentStationRepository.GetAll().Select(x => new DepartmentInputContract
        {
            Id = x.Id,
            IsSelected = true,
            IsMain = false
        }).ToList();
        
        return res;
    }
}
