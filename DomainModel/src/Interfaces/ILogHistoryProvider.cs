/*
 * Saves history from EF Core change-tracker entries, given the context and the user, site and
 * optional role ids.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.Interfaces;

public interface ILogHistoryProvider
{
  Task SaveHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId, Guid? currentRoleId);
}
