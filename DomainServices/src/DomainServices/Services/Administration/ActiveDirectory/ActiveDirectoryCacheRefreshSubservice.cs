/*
 * Maintains the per-site Active Directory cache tables. It clears a site's users or groups with
 * repeated batched raw SQL deletes and bulk-inserts mapped user and group rows. It also copies
 * cached display names onto users whose login and site match a cached user. Each method opens its
 * own context from the provider and disposes it when it returns.
 */
namespace DomainServices.Services.Administration.ActiveDirectory;

using System;
using System.Linq;
using System.Threading.Tasks;
using global::Common.Database;
using DomainModel;
using DomainModel.Interfaces;
using Contracts.Administration.ActiveDirectorySettings;
using DomainModel.Entitites;
using Interfaces.Administration.ActiveDirectory;
using Microsoft.EntityFrameworkCore;

public class ActiveDirectoryCacheRefreshSubservice : IActiveDirectoryCacheRefreshSubservice
{
   private readonly IActiveDirectoryCacheEntitiesContextProvider dbProvider;
   private readonly IDatabaseOperationsSqlProvider databaseOperationsSqlProvider;
   private const int DeleteTopRows = 1000;

   public ActiveDirectoryCacheRefreshSubservice(IActiveDirectoryCacheEntitiesContextProvider activeDirectoryCacheEntitiesContextProvider,
      IDatabaseOperationsSqlProvider databaseOperationsSqlProvider)
   {
      this.dbProvider = activeDirectoryCacheEntitiesContextProvider;
      this.databaseOperationsSqlProvider = databaseOperationsSqlProvider;
   }

   public async Task DeleteUserCache(Guid siteId)
   {
      using ActiveDirectoryCacheEntitiesContext db = dbProvider.Get();
      int topRows = DeleteTopRows;
      string deleteSql = databaseOperationsSqlProvider.GetActiveDirectoryUserCacheDeleteSql("ActiveDirectoryUserCache");
      // Each call passes siteId and topRows as the first and second raw SQL parameters, and the
      // loop repeats while a call reports exactly topRows affected rows. If each call removes up
      // to 1000 rows, 2500 matching rows give counts 1000, 1000, 500 and stop after three calls,
      // while exactly 2000 rows need a third call that returns 0.
      while (await db.Database.ExecuteSqlRawAsync(deleteSql, siteId, topRows) == topRows) { }

      await db.SaveChangesAsync();
   }

   public async Task DeleteGroupCache(Guid siteId)
   {
      using ActiveDirectoryCacheEntitiesContext db = dbProvider.Get();
      int topRows = DeleteTopRows;
      string deleteSql = databaseOperationsSqlProvider.GetActiveDirectoryUserCacheDeleteSql("ActiveDirectoryGroupCache");

      while (await db.Database.ExecuteSqlRawAsync(deleteSql, siteId, topRows) == topRows ) {}

      await db.SaveChangesAsync();
   }

   public async Task AddUserCache(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryUserAddContract> contract)
   {
      // ToList materializes the mapped entities before the context is opened; an empty Items list
      // adds nothing and SaveChangesAsync writes nothing.
      var items = contract.Items.Select(x => new ActiveDirectoryUserCache
      {
         Sid = x.Sid,
         Login = x.Login,
         DisplayName = x.DisplayName,
         GroupSids = x.GroupSids
      }).ToList();

      using ActiveDirectoryCacheEntitiesContext insertDbContext = dbProvider.Get();
      await insertDbContext.ActiveDirectoryUserCache.AddRangeAsync(items);
      await insertDbContext.SaveChangesAsync();
   }

   public async Task UpdateUsersNames()
   {
      using ActiveDirectoryCacheEntitiesContext db = dbProvider.Get();
      // Only users with a login take part, and the join pairs each one with every cache row of the
      // same login and site. The users come back tracked inside the projection, so the assignments
      // below become updates on SaveChangesAsync; a user matching several cache rows keeps the
      // name from the last row streamed.
      await db.Users
         .Where(u => u.ActiveDirectoryLogin != null)
         .Join(
            db.ActiveDirectoryUserCache,
            u => new {Login = u.ActiveDirectoryLogin, u.SiteId},
            c => new {c.Login, c.SiteId},
            (u, c) => new {User = u, Cache = c})
         .ForEachAsync(x =>
         {
            x.User.Name = x.Cache.DisplayName;
         });

      await db.SaveChangesAsync();
   }

   public async Task AddGroupCache(ActiveDirectoryCacheItemsInsertContract<ActiveDirectoryGroupAddContract> contract)
   {
      // Same map-then-insert path as AddUserCache, applied to groups and their parent SIDs.
      var items = contract.Items.Select(x => new ActiveDirectoryGroupCache
      {
         Sid = x.Sid,
         ParentSids = x.ParentSids,
         Name = x.Name
      }).ToList();
      using ActiveDirectoryCacheEntitiesContext insertDbContext = dbProvider.Get();
      await insertDbContext.ActiveDirectoryGroupCache.AddRangeAsync(items);
      await insertDbContext.SaveChangesAsync();
   }
}
