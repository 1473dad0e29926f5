/*
 * Saves history from EF Core change-tracker entries using the context and the user and site ids.
 * Unlike the other history providers, it takes no role id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace DomainModel.Interfaces;

public interface IVictimHistoryProvider
{
  Task SaveHistory(IEnumerable<EntityEntry> entityEntries, DbContext dbContext, Guid userId, Guid siteId);
}
