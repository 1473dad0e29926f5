/*
 * Works out which department stations a user may work with, either for the current session's user
 * or for a login and site code. Administrators and technical users get only the stations assigned
 * to them. Ordinary users get every live station of their site, with their main assignment
 * flagged. Stations count only when not deleted and linked to at least one role. The session's
 * current department can also be expanded into itself plus all its descendants, walking ParentId
 * links through the user's department list.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Repositories;
using DomainServices.Security.Sessions;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace DomainServices.Services.Security.Internal;

public class UsersDepartmentsSubservice : IUsersDepartmentsSubservice
{
    private readonly ISecurityEntitiesRepository<User> usersRepository;
    private readonly ISecurityEntitiesRepository<DepartmentStation> departmentStationRepository;
    private readonly IUserSessionManager userSessionManager;
    
    public UsersDepartmentsSubservice(
        ISecurityEntitiesRepository<User> usersRepository,
        ISecurityEntitiesRepository<DepartmentStation> departmentStationRepository,
        IUserSessionManager userSessionManager
    )
    {
        this.usersRepository = usersRepository;
        this.departmentStationRepository = departmentStationRepository;
        this.userSessionManager = userSessionManager;
    }

    public async Task<IEnumerable<LoginDepartmentContract>> GetCurrentUserDepartments()
    {
        Guid currentUserId = (await userSessionManager.GetCurrentUserSession()).UserId;
        return await GetUserDepartmentsByUserId(currentUserId);
    }

    public async Task<List<Guid>> GetIdOfCurrentDepartmentWithItsChildren()
    {
        return await GetIdOfCurrentDepartmentWithItsChildren(await userSessionManager.GetCurrentUserSession());
    }

    /// <summary>
    /// Returns an empty list when the session has no department or that department is not in the
    /// current user's list. Otherwise it returns the department followed by its descendants.
    /// </summary>
    public async Task<List<Guid>> GetIdOfCurrentDepartmentWithItsChildren(UserSessionContract currentUserSession)
    {
        var departmentIds = new List<Guid>();

        if (currentUserSession.DepartmentStationId.HasValue)
        {
            // The department list used for the search comes from GetCurrentUserDepartments, which
            // reads the session again through userSessionManager.
            var departmentsForUser = await GetCurrentUserDepartments();
            var currentDepartment = departmentsForUser.FirstOrDefault(o => o.Id == currentUserSession.DepartmentStationId.Value);
            if (currentDepartment != null)
            {
                departmentIds.Add(currentDepartment.Id);
                departmentIds.AddRange(GetDepartamentChildrens(departmentsForUser, currentDepartment.Id));
            }
        }

        return departmentIds;
    }

    /// <summary>
    /// Depth-first. Each child is followed at once by its own descendants. For A→B→C and A→D,
    /// calling it with A gives [B, C, D]. Only departments present in the passed list are found.
    /// </summary>
    private List<Guid> GetDepartamentChildrens(IEnumerable<LoginDepartmentContract> departments, Guid parentId)
    {
        var result = new List<Guid>();

        foreach (var department in departments.Where(o => o.ParentId == parentId))
        {
            result.Add(department.Id);
            result.AddRange(GetDepartamentChildrens(departments, department.Id));
        }

        return result;
    }

    /// <summary>
    /// Login and site codes match case-insensitively through ToUpper, and deactivated accounts are
    /// excluded. The included paths load the department links with their stations and role links,
    /// which GetUserDepartments reads.
    /// </summary>
    public async Task<IEnumerable<LoginDepartmentContract>> GetUserDepartmentsByLoginAndSite(string login, string site)
    {
        User user = await usersRepository.GetFirstOrDefaultAsync(
            u => u.Initials.ToUpper() == login.ToUpper() &&
                 u.AccountDeactivated == false &&
                 u.Site.Code.ToUpper() == site.ToUpper(),
            nameof(User.UserRoles), $"{nameof(User.UserDepartmentStations)}.{nameof(UserDepartmentStation.DepartmentStation)}.{nameof(DepartmentStation.RoleDepartmentStations)}", nameof(User.Site));

        if (user == null)
        {
            return Enumerable.Empty<LoginDepartmentContract>();
        }

        if (user.TypeOfUser == TypeOfUserEnum.Administrator)
        {
            return GetUserDepartments(user);
        }

        // The main department is taken after GetUserDepartments filtering, so a deleted or
        // roleless main assignment leaves no department flagged.
        var mainDepartment = GetUserDepartments(user)
            .FirstOrDefault(d => d.IsMain);

        var mainDepartmentStationId = mainDepartment?.Id;
        
        return await GetAllDepartments(site, mainDepartmentStationId);
    }
    
    /// <summary>
    /// The filter and projection are translated into a single query. When mainDepartmentStationId
    /// is null, the comparison matches no row, so IsMain is false everywhere.
    /// </summary>
    private async Task<IEnumerable<LoginDepartmentContract>> GetAllDepartments(string site, Guid? mainDepartmentStationId)
{
    var allDepartments = await departmentStationRepository.GetMany(ds =>
        ds.Site.Code.ToUpper() == site.ToUpper() &&
        ds.DeleteDate == null &&
        ds.RoleDepartmentStations.Any(),
        nameof(DepartmentStation.Site)
    ).Select(ds => new LoginDepartmentContract
    {
        Id = ds.Id,
        Name = ds.Name,
        IsMain = ds.Id == mainDepartmentStationId,
        ParentId = ds.ParentId,
        DepartmentRights = ds.DepartmentRights
    }).ToListAsync();

    return allDepartments;
}

/// <summary>
/// Works in memory on the loaded links. GroupBy on Id keeps the first link per station, so a
/// station assigned twice appears once, and its IsMain comes from that first link.
/// </summary>
private static IEnumerable<LoginDepartmentContract> GetUserDepartments(User user)
{
    return user.UserDepartmentStations
        .Where(s => s.DepartmentStation.DeleteDate == null && 
                    s.DepartmentStation.RoleDepartmentStations.Any())
        .Select(ds => new LoginDepartmentContract
        {
            Id = ds.DepartmentStationId,
            Name = ds.DepartmentStation.Name,
            IsMain = ds.IsMain,
            ParentId = ds.DepartmentStation.ParentId,
            DepartmentRights = ds.DepartmentStation.DepartmentRights
        })
        .GroupBy(x => x.Id)
        .Select(x => x.First())
        .ToList();
}

public async Task<IEnumerable<LoginDepartmentContract>> GetUserDepartmentsByUserId(Guid userId)
{
    // Unlike the login-based lookup, this one does not exclude deactivated accounts.
    User user = await usersRepository.GetFirstOrDefaultAsync(
        u => u.Id == userId,
        nameof(User.UserRoles),
        $"{nameof(User.UserDepartmentStations)}.{nameof(UserDepartmentStation.DepartmentStation)}.{nameof(DepartmentStation.RoleDepartmentStations)}",
        nameof(User.Site));

    if (user == null)
    {
        return Enumerable.Empty<LoginDepartmentContract>();
    }

    // The TechnicalUser subtype gets assigned departments even when TypeOfUser is not
    // Administrator.
    if (user.TypeOfUser == TypeOfUserEnum.Administrator ||
        user.AdministratorUserSubtype == AdministratorUserSubtypeEnum.TechnicalUser)
    {
        return GetUserDepartments(user);
    }


    if (user.TypeOfUser == TypeOfUserEnum.User)
    {
        // Here the main link is chosen from all links, without the deleted or role filters used by
        // GetUserDepartments.
        var mainDepartment = user.UserDepartmentStations.FirstOrDefault(s => s.IsMain);
        return await GetAllDepartments(user.Site.Code, mainDepartment?.DepartmentStationId);
    }

    // Dla innych typów użytkowników
    return Enumerable.Empty<LoginDepartmentContract>();
}

    /// <summary>
    /// Requires at least one non-deleted assigned station. Unlike GetUserDepartments, it does not
    /// check for role links.
    /// </summary>
    public async Task<bool> HasUserAnyDepartmentsAsync(string login, string site)
    {
        return await usersRepository.AnyAsync(u =>
            u.Initials.ToUpper() == login.ToUpper() &&
            u.Site.Code.ToUpper() == site.ToUpper() &&
            u.AccountDeactivated == false &&
            u.UserDepartmentStations.Any(d => d.DepartmentStation.DeleteDate == null));
    }

    /// <summary>
    /// Checks only direct assignment to this station. A user of type User might see the station
    /// site-wide through GetAllDepartments and still get false here.
    /// </summary>
    public async Task<bool> IsUserInDepartmentAsync(string login, Guid departmentId, string site)
    {
        return await usersRepository.AnyAsync(u =>
            u.Initials.ToUpper() == login.ToUpper() &&
            u.Site.Code.ToUpper() == site.ToUpper() &&
            u.AccountDeactivated == false &&
            u.UserDepartmentStations.Any(d => d.DepartmentStation.Id == departmentId && d.DepartmentStation.DeleteDate == null));
    }
}
