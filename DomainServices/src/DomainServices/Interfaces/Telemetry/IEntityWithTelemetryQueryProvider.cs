using DomainModel.Common.Entities.Interfaces;
using Framework.DataAccess.Entities;

namespace DomainServices.Interfaces.Telemetry;

/// <summary>
/// Provides a query to search for entitites by telemetry ID.
/// </summary>
public interface IEntityWithTelemetryQueryProvider<T> where T : class, IEntity, IMissionPartEntity
{
    /// <summary>
    /// Returns a deferred query, so filtering and loading happen only when the caller enumerates
    /// it.
    /// </summary>
    IQueryable<T> GetQuery(string telemetryId);
}
