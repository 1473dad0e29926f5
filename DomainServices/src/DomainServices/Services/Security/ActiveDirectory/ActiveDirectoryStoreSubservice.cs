/*
 * Answers Active Directory questions from locally cached user and group records instead of
 * querying the directory. Users are matched by login, and a user's group SIDs are resolved against
 * the cached groups. Methods that find no match return empty or default results rather than null.
 * An empty user cache is taken as a sign that the directory connection failed.
 */
using System.Linq.Expressions;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Security.ActiveDirectory;

internal class ActiveDirectoryStoreSubservice : IActiveDirectoryStoreSubservice
{
    private readonly IRepository<ActiveDirectoryUserCache> activeDirectoryUserCacheRepository;
    private readonly IRepository<ActiveDirectoryGroupCache> activeDirectoryGroupCacheRepository;

    public ActiveDirectoryStoreSubservice(
        IRepository<ActiveDirectoryUserCache> activeDirectoryUserCacheRepository,
        IRepository<ActiveDirectoryGroupCache> activeDirectoryGroupCacheRepository)
    {
        this.activeDirectoryUserCacheRepository = activeDirectoryUserCacheRepository;
        this.activeDirectoryGroupCacheRepository = activeDirectoryGroupCacheRepository;
    }

    public async Task<IList<ActiveDirectoryGroupInfoDto>> GetUserGroups(string userLogin)
    {
        // Only the first cached user with this login is used; its stored group SIDs drive the
        // group query.
        var userCache = await activeDirectoryUserCacheRepository.GetFirstOrDefaultAsync(x => x.Login == userLogin);
        if (userCache != null)
        {
            if (userCache.GroupSids.Any() == true)
            {
                // SIDs with no cached group record are dropped, so the result can hold fewer
                // groups than the user's SID list.
                return await activeDirectoryGroupCacheRepository.GetMany(x => userCache.GroupSids.Contains(x.Sid))
                    .Select(x => new ActiveDirectoryGroupInfoDto
                    {
                        Name = x.Name,
                        Sid = x.Sid
                    })
                    .ToListAsync();
            }
        }
        
        return new List<ActiveDirectoryGroupInfoDto>();
    }

    public async Task<ActiveDirectoryCheckingUserOperationDto> IsActiveDirectoryUser(string domainUserLogin)
    {
        var existsUser = await activeDirectoryUserCacheRepository.AnyAsync(x => x.Login == domainUserLogin);
        // The short-circuit skips the second query when the user is found. A connection problem is
        // reported only when the user cache holds no rows at all; a missing user in a filled cache
        // just means not an Active Directory user.
        var existsAnyUser = existsUser || activeDirectoryUserCacheRepository.Any();
        
        return new ActiveDirectoryCheckingUserOperationDto
        {
            IsActiveDirectoryUser = existsUser,
            IsActiveDirectoryConnectionProblem = !existsAnyUser
        };
    }
    
    public async Task<ActiveDirectoryUserCacheInfoDto?> GetActiveDirectoryUserCacheInfoDto(string domainUserLogin)
    {
        // The anonymous projection reads only DisplayName from the database.
        var entity = await activeDirectoryUserCacheRepository.GetMany(x => x.Login == domainUserLogin)
            .Select(s => new { s.DisplayName })
            .FirstOrDefaultAsync();

        // A DTO is returned even when no user matches; its DisplayName is then null.
        return new ActiveDirectoryUserCacheInfoDto
        {
            DisplayName = entity?.DisplayName
        };
    }
    
    /// <summary>
    /// Returns every cached group, with no filter or ordering.
    /// </summary>
    public async Task<IList<ActiveDirectoryGroupInfoDto>> GetGroups()
    {
        return await activeDirectoryGroupCacheRepository.GetAll().Select(s => new ActiveDirectoryGroupInfoDto
        {
            Name = s.Name,
            Sid = s.Sid
        }).ToListAsync();
    }
    
    public async Task<ActiveDirectoryCacheLogInfoDto> GetActiveDirectoryLogInfo(string? userLogin = null)
    {
        var result = new ActiveDirectoryCacheLogInfoDto();
        
        result.IsAnyGroupCached = await activeDirectoryGroupCacheRepository.AnyAsync();
        result.IsAnyUserCached = await activeDirectoryUserCacheRepository.AnyAsync();

        // Groups are loaded only for a non-empty login; otherwise CachedUserGroups keeps whatever
        // value the DTO starts with.
        if (!userLogin.IsNullOrEmpty())
        {
            result.CachedUserGroups = await GetUserGroups(userLogin);
        }
        return result;
    }
}
