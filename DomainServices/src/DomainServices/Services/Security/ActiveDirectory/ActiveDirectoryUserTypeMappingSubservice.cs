/*
 * Decides which user type a directory user gets from the groups they belong to. The mapping of
 * user types to directory groups is read from the database on every lookup. A fixed, ordered list
 * of checkers is then tried against it, and the first checker that accepts the user's groups
 * builds the result. The same checkers also report the user types that may be configured.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Services.Security.UserTypeChecker.ActiveDirectory;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.ActiveDirectory;

internal class ActiveDirectoryUserTypeMappingSubservice : IActiveDirectoryUserTypeMappingSubservice
{
    private readonly IRepository<UserTypeActiveDirectoryGroup> userTypeActiveDirectoryGroupRepository;
    /// <summary>
    /// Order matters: the main administrator checker is tried first and the general user checker
    /// last, so a user whose groups satisfy several checkers gets the type of the earliest one.
    /// </summary>
    private readonly IList<ActiveDirectoryUserTypeChecker> activeDirectoryUserTypeCheckers;
    private readonly IRepository<DomainModel.Entitites.User> userRepository;
    private readonly IRepository<Role> roleRepository;
    private readonly IRepository<DepartmentStation> departmentStationRepository;

    public ActiveDirectoryUserTypeMappingSubservice(IRepository<UserTypeActiveDirectoryGroup> userTypeActiveDirectoryGroupRepository,
        IRepository<DomainModel.Entitites.User> userRepository, IRepository<Role> roleRepository,
        IRepository<DepartmentStation> departmentStationRepository)
    {
        this.userTypeActiveDirectoryGroupRepository = userTypeActiveDirectoryGroupRepository;
        activeDirectoryUserTypeCheckers = new List<ActiveDirectoryUserTypeChecker>
        {
            new MainAdministratorChecker(departmentStationRepository),
            new AdministratorUserSubtypeTypeChecker(departmentStationRepository),
            new MainUserChecker(departmentStationRepository),
            new UserChecker(userRepository, roleRepository, departmentStationRepository)
        };
    }

    public List<UserTypeInfoDto> GetConfigurableUserTypes()
    {
        // Flattens each checker's configurable types into one list, keeping checker order.
        return activeDirectoryUserTypeCheckers.SelectMany(x => x.ConfigurableUserTypes).ToList();
    }

    public async Task<UserTypeInfoDto> GetUserTypeInfo(Guid? userId, IList<ActiveDirectoryGroupInfoDto> userGroups)
    {
        var currentUserTypes = await GetActiveDirectoryUserTypeMappingDto();

        // First throws InvalidOperationException when no checker accepts the groups, so a user
        // whose groups match no checker causes an exception instead of a default type.
        var validChecker = activeDirectoryUserTypeCheckers.First(x => x.IsValid(currentUserTypes, userGroups));
        return await validChecker.GetUserTypeInfo(userId, currentUserTypes, userGroups);
    }

    private async Task<List<ActiveDirectoryUserTypeMappingDto>> GetActiveDirectoryUserTypeMappingDto()
    {
        // Projects each stored mapping to plain values (user type, administrator subtype, group
        // sid and group name) for the checkers to compare against.
        return await userTypeActiveDirectoryGroupRepository.GetAll().Select(x => new ActiveDirectoryUserTypeMappingDto
        {
            UserTypeInfo = new UserTypeInfoDto { UserType = x.UserType, AdministratorUserSubtype = x.AdministratorUserSubtype },
            ActiveDirectoryGroup = new ActiveDirectoryGroupInfoDto { Sid = x.ActiveDirectoryGroup.Sid, Name = x.ActiveDirectoryGroup.Name }
        }).ToListAsync();
    }
}
