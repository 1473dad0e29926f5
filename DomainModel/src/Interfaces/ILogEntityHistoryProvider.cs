/*
 * Saves history for one entity kind, named by LoggableHistoryEntity. It works from EF Core
 * change-tracker entries together with the context and the user, site and optional role ids.
 */
using Common.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.Interfaces;

public interface ILogEntityHistoryProvider
{
  LoggableHistoryEntityEnum LoggableHistoryEntity { get; }

  Task SaveEntityHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId, Guid? currentRoleId);
}
