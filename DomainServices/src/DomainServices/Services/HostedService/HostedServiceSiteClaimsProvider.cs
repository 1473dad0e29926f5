/*
 * Builds and caches, for each active non-system site, a claim for the single synchronization user.
 * Hosted services use these claims to impersonate that user per site. The first Get loads the list
 * from the database under a one-slot semaphore. Later calls return the cached list until Refresh
 * reloads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Security;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.HostedService;
using DomainServices.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;

namespace DomainServices.Services.HostedService;

public class HostedServiceSiteClaimsProvider : IHostedServiceSiteClaimsProvider
{
    private readonly IServiceProvider serviceProvider;
    private IEnumerable<ClaimsWithSiteIdContract> claims = null;
    private readonly SemaphoreSlim semaphore = new(1, 1);

    public HostedServiceSiteClaimsProvider(IServiceProvider serviceProvider)
    {
        this.serviceProvider = serviceProvider;
    }

    public async Task<IEnumerable<ClaimsWithSiteIdContract>> Get()
    {
        // Once the list is cached this fast path takes no lock. Only the first load goes through
        // the semaphore.
        if (claims is not null)
        {
            return claims;
        }

        await RefreshIfNecessary();
        return claims;
    }

    public async Task Refresh()
    {
        await semaphore.WaitAsync();

        try
        {
            // Refresh always replaces the cache, even when a list is already held, so site or user
            // changes become visible.
            claims = await GetFromDatabase();
        }
        finally
        {
            semaphore.Release();
        }
    }

    private async Task RefreshIfNecessary()
    {
        await semaphore.WaitAsync();

        try
        {
            // The second check under the semaphore means that when several callers race past the
            // fast path, only the first one queries the database.
            if (claims is null)
            {
                claims = await GetFromDatabase();
            }
        }
        finally
        {
            semaphore.Release();
        }
    }

    private async Task<IEnumerable<ClaimsWithSiteIdContract>> GetFromDatabase()
    {
        using var scope = serviceProvider.CreateScope();

        var siteRepository = scope.ServiceProvider.GetRequiredService<ISecurityEntitiesRepository<Site>>();
        var userRepository = scope.ServiceProvider.GetRequiredService<ISecurityEntitiesRepository<User>>();
        var siteIds = await siteRepository.GetMany(x => !x.IsSystem && x.IsActive).Select(x => x.Id).ToListAsync();
        var user = await userRepository.GetMany(x => x.TypeOfUser == global::Common.Enums.EntityEnums.TypeOfUserEnum.SynchronizationUser).SingleOrDefaultAsync();
        // With no synchronization user the result is null. The cache then stays null, and every
        // Get goes back to the database.
        if (user == null) return null;
        // The sequence is deferred, so CreateDate is stamped each time the cached enumerable is
        // enumerated and not once at load.
        return siteIds.Select(x => new ClaimsWithSiteIdContract
        {
            SiteId = x,
            TypeOfUser = (int)global::Common.Enums.EntityEnums.TypeOfUserEnum.SynchronizationUser,
            CreateDate = DateTime.UtcNow,
            UserId = user.Id
        });
    }
}
