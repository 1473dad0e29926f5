using System.Collections.Concurrent;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using MiviZo.Infrastructure.UserSession.Contracts;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.Infrastructure.UserSession.Services;

namespace MiviZo.Infrastructure.UserSession.Synchronization.Session.Storages;

/// <summary>
/// Keeps the shared session dictionaries in the core database: one UserSessionData row per site
/// and user, one roles-and-missions row per site, department and user. Site sessions are read
/// through UserSessionDbCache, which this class keeps up to date with what it writes.
/// </summary>
public class DbSessionManager : IDbSessionManager
{
    private readonly SecurityEntitiesContext dbContext;
    private readonly UserSessionDbCache cache;

    public DbSessionManager(SecurityEntitiesContext dbContext, UserSessionDbCache cache)
    {
        this.dbContext = dbContext;
        this.cache = cache;
    }

    /// <summary>
    /// Per user only the newest operation counts: a remove deletes the user's row, an add or update
    /// writes it. One event is returned for each user written or removed.
    /// </summary>
    public async Task<List<MissionAktionEventContract>> ApplyTransactions(Guid siteId, List<UserSessionDataOperation<Guid>> removeOperationsToApply, List<UserSessionDataOperation<UserSessionData>> updateOperationsToApply, List<UserSessionDataOperation<UserSessionData>> addOperationsToApply)
    {
        var operations = removeOperationsToApply
            .Select(o => (o.OperationDate, UserId: o.OperationData, Data: (UserSessionData)null, Type: ActionTypeEnum.Delete))
            .Concat(updateOperationsToApply.Select(o => (o.OperationDate, o.OperationData.UserId, Data: o.OperationData, Type: ActionTypeEnum.Update)))
            .Concat(addOperationsToApply.Select(o => (o.OperationDate, o.OperationData.UserId, Data: o.OperationData, Type: ActionTypeEnum.Add)))
            .GroupBy(o => o.UserId)
            .Select(g => g.OrderBy(o => o.OperationDate).Last())
            .ToList();

        var rows = await dbContext.UserSessionDataEntities
            .Where(e => e.SiteId == siteId)
            .ToDictionaryAsync(e => e.UserId);

        var events = new List<MissionAktionEventContract>();
        foreach (var operation in operations)
        {
            if (operation.Type == ActionTypeEnum.Delete)
            {
                if (rows.TryGetValue(operation.UserId, out var row))
                {
                    dbContext.UserSessionDataEntities.Remove(row);
                }
                cache.RemoveSessionCacheEntry(siteId, operation.UserId);
            }
            else
            {
                WriteSession(rows, siteId, operation.Data);
                cache.UpdateSessionCacheEntry(siteId, operation.UserId, operation.Data);
            }

            events.Add(new MissionAktionEventContract { Type = operation.Type, SiteId = siteId, UserId = operation.UserId });
        }

        await dbContext.SaveChangesAsync();

        return events;
    }

    public async Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>> GetAllSessionsAsync()
    {
        var rows = await dbContext.UserSessionDataEntities.AsNoTracking().ToListAsync();

        return new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>>(rows
            .GroupBy(e => e.SiteId)
            .ToDictionary(g => g.Key, g => new ConcurrentDictionary<Guid, UserSessionData>(
                g.ToDictionary(e => e.UserId, SessionEntityMapper.ToModel))));
    }

    public async Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetAllRolesAsync()
    {
        var rows = await dbContext.UserRolesAndMissionsStatusEntities.AsNoTracking().ToListAsync();

        return ToRolesDictionary(rows.Select(e => (e.SiteId, e.DepartmentId, e.UserId, Status: SessionEntityMapper.ToModel(e))));
    }

    public async Task<ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>> GetAllMobileRolesAsync()
    {
        var rows = await dbContext.MobileUserRolesAndMissionsStatusEntities.AsNoTracking().ToListAsync();

        return ToRolesDictionary(rows.Select(e => (e.SiteId, e.DepartmentId, e.UserId, Status: SessionEntityMapper.ToModel(e))));
    }

    /// <summary>
    /// Served from the cache while the site's entry is fresh; otherwise read from the database and
    /// cached.
    /// </summary>
    public async Task<ConcurrentDictionary<Guid, UserSessionData>> GetSiteSessionsAsync(Guid siteId)
    {
        if (cache._sessionCache.TryGetValue(siteId, out var entry) && !entry.IsExpired)
        {
            return entry.Data;
        }

        var rows = await dbContext.UserSessionDataEntities.AsNoTracking().Where(e => e.SiteId == siteId).ToListAsync();
        var sessions = new ConcurrentDictionary<Guid, UserSessionData>(rows.ToDictionary(e => e.UserId, SessionEntityMapper.ToModel));

        cache._sessionCache[siteId] = new UserSessionDbCache.CacheEntry<ConcurrentDictionary<Guid, UserSessionData>>
        {
            Data = sessions,
            LoadedAt = DateTime.UtcNow
        };

        return sessions;
    }

    /// <summary>
    /// Rows that the dictionary no longer holds are deleted, the others written.
    /// </summary>
    public async Task PersistSessionDictionaryToDb(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserSessionData>> finalSessions)
    {
        var rowsBySite = (await dbContext.UserSessionDataEntities.ToListAsync())
            .GroupBy(e => e.SiteId)
            .ToDictionary(g => g.Key, g => g.ToDictionary(e => e.UserId));

        foreach (var (siteId, rows) in rowsBySite)
        {
            finalSessions.TryGetValue(siteId, out var siteSessions);
            dbContext.UserSessionDataEntities.RemoveRange(rows.Values.Where(e => siteSessions == null || !siteSessions.ContainsKey(e.UserId)));
        }

        foreach (var (siteId, siteSessions) in finalSessions)
        {
            if (!rowsBySite.TryGetValue(siteId, out var rows))
            {
                rows = new Dictionary<Guid, UserSessionDataEntity>();
            }

            foreach (var session in siteSessions.Values)
            {
                WriteSession(rows, siteId, session);
            }
        }

        await dbContext.SaveChangesAsync();
        cache.InvalidateSessionCache();
    }

    public async Task PersistRolesDictionaryToDb(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> finalRoles)
    {
        var rows = (await dbContext.UserRolesAndMissionsStatusEntities.ToListAsync())
            .ToDictionary(e => (e.SiteId, e.DepartmentId, e.UserId));

        foreach (var (key, status) in Flatten(finalRoles))
        {
            var entity = SessionEntityMapper.ToEntity(status, key.SiteId, key.DepartmentId, rows.TryGetValue(key, out var row) ? row.Id : null);
            if (row == null)
            {
                dbContext.UserRolesAndMissionsStatusEntities.Add(entity);
            }
            else
            {
                entity.DateCreated = row.DateCreated;
                dbContext.Entry(row).CurrentValues.SetValues(entity);
                rows.Remove(key);
            }
        }

        dbContext.UserRolesAndMissionsStatusEntities.RemoveRange(rows.Values);
        await dbContext.SaveChangesAsync();
        cache.InvalidateRolesCache();
    }

    public async Task PersistMobileRolesDictionaryToDb(ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> finalMobileRoles)
    {
        var rows = (await dbContext.MobileUserRolesAndMissionsStatusEntities.ToListAsync())
            .ToDictionary(e => (e.SiteId, e.DepartmentId, e.UserId));

        foreach (var (key, status) in Flatten(finalMobileRoles))
        {
            var entity = SessionEntityMapper.ToMobileEntity(status, key.SiteId, key.DepartmentId, rows.TryGetValue(key, out var row) ? row.Id : null);
            if (row == null)
            {
                dbContext.MobileUserRolesAndMissionsStatusEntities.Add(entity);
            }
            else
            {
                entity.DateCreated = row.DateCreated;
                dbContext.Entry(row).CurrentValues.SetValues(entity);
                rows.Remove(key);
            }
        }

        dbContext.MobileUserRolesAndMissionsStatusEntities.RemoveRange(rows.Values);
        await dbContext.SaveChangesAsync();
        cache.InvalidateMobileRolesCache();
    }

    public async Task<DateTime?> GetMobileRoleLastActiveFromDbAsync(Guid siteId, Guid departmentId, Guid userId)
    {
        return await dbContext.MobileUserRolesAndMissionsStatusEntities
            .AsNoTracking()
            .Where(e => e.SiteId == siteId && e.DepartmentId == departmentId && e.UserId == userId)
            .Select(e => (DateTime?)e.LastActive)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Overwrites the user's row when the site has one, keeping its id and creation date;
    /// otherwise adds a row.
    /// </summary>
    private void WriteSession(IDictionary<Guid, UserSessionDataEntity> rows, Guid siteId, UserSessionData session)
    {
        if (rows.TryGetValue(session.UserId, out var row))
        {
            var entity = SessionEntityMapper.ToEntity(session, siteId, row.Id);
            entity.DateCreated = row.DateCreated;
            dbContext.Entry(row).CurrentValues.SetValues(entity);
        }
        else
        {
            var entity = SessionEntityMapper.ToEntity(session, siteId);
            dbContext.UserSessionDataEntities.Add(entity);
            rows[session.UserId] = entity;
        }
    }

    private static IEnumerable<((Guid SiteId, Guid DepartmentId, Guid UserId) Key, UserRolesAndMissionsStatus Status)> Flatten(
        ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> roles)
    {
        return roles.SelectMany(site => site.Value.SelectMany(department => department.Value.Select(user =>
            ((site.Key, department.Key, user.Key), user.Value))));
    }

    private static ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>> ToRolesDictionary(
        IEnumerable<(Guid SiteId, Guid DepartmentId, Guid UserId, UserRolesAndMissionsStatus Status)> rows)
    {
        var roles = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>>();
        foreach (var row in rows)
        {
            roles.GetOrAdd(row.SiteId, _ => new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>>())
                .GetOrAdd(row.DepartmentId, _ => new ConcurrentDictionary<Guid, UserRolesAndMissionsStatus>())[row.UserId] = row.Status;
        }

        return roles;
    }
}
