/*
 * Reads users as REST contracts and reports whether an active API user exists. GetUsersQuery holds
 * the single projection, and both Get overloads run it. The list form returns every row, while the
 * single form applies SingleAsync on Id.
 */
using MiviZo.RestApi.Contracts.User;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.RestApi.Services;

public class UserRestApiService : IUserRestApiService
{
    private readonly IRepository<User> userRepository;

    public UserRestApiService(IRepository<User> userRepository)
    {
        this.userRepository = userRepository;
    }

    public async Task<List<UserRestApiContract>> Get()
    {
        return await GetUsersQuery().ToListAsync();
    }

    /// <summary>
    /// Each user's role, department-station, resource-role and resource-type links are flattened
    /// into id lists. Role links without a RoleId are dropped, and the ! operator relies on that
    /// Where having removed them.
    /// </summary>
    private IQueryable<UserRestApiContract> GetUsersQuery()
    {
        return userRepository.GetAll().Select(x => new UserRestApiContract
        {
            Id = x.Id,
            Name = x.Name,
            TypeOfUser = x.TypeOfUser,
            AdministratorUserSubtype = x.AdministratorUserSubtype,
            Initials = x.Initials,
            RoleIds = x.UserRoles.Where(x => x.RoleId != null).Select(x => x.RoleId!.Value).ToList(),
            DepartmentStationIds = x.UserDepartmentStations.Select(x => x.DepartmentStationId).ToList(),
            ResourceRoleIds = x.UserResourceRoles.Select(x => x.RoleId).ToList(),
            ResourceTypeIds = x.UserResourceTypes.Select(x => x.ResourceTypeId).ToList()
        });
    }

    public async Task<UserRestApiContract> Get(Guid id)
    {
        // SingleAsync throws when no user, or more than one user, has this id.
        return await GetUsersQuery().SingleAsync(x => x.Id == id);
    }

    /// <summary>
    /// Checks if there is at least one non-deactivated user of type 'ApiUser'
    /// </summary>
    public async Task<bool> HasApiUser()
    {
        // Both conditions are part of the query, so AnyAsync asks the store whether a row exists
        // without loading any users.
        var hasApiUser = await userRepository.GetMany(u => u.TypeOfUser == Common.Enums.EntityEnums.TypeOfUserEnum.BranemexApiUser && !u.AccountDeactivated).AnyAsync();
        return hasApiUser;
    }
}
