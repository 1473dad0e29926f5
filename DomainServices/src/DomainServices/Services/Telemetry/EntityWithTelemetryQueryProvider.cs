using DomainModel.Common.Entities.Interfaces;
using DomainServices.Interfaces.Telemetry;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;

namespace DomainServices.Services.Telemetry;

/// <summary>
/// Base query for entities that take part in a mission: only entities of missions that are neither
/// ended nor deleted receive telemetry. Derived providers add the telemetry id match.
/// </summary>
internal abstract class EntityWithTelemetryQueryProvider<T> : IEntityWithTelemetryQueryProvider<T>
    where T : class, IEntity, IMissionPartEntity
{
    private readonly IRepository<T> repository;

    protected EntityWithTelemetryQueryProvider(IRepository<T> repository)
    {
        this.repository = repository;
    }

    public virtual IQueryable<T> GetQuery(string telemetryId)
    {
        return repository.GetMany(x => x.Mission.EndDate == null && x.Mission.DeleteDate == null);
    }
}
