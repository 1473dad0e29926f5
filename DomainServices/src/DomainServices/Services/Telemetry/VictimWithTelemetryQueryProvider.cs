/*
 * Narrows the inherited telemetry query to victims that carry the given telemetry id and have no
 * delete date, on top of the base query's own conditions.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Telemetry;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Telemetry;

internal class VictimWithTelemetryQueryProvider : EntityWithTelemetryQueryProvider<Victim>, IVictimWithTelemetryQueryProvider
{
    public VictimWithTelemetryQueryProvider(IRepository<Victim> victimRepository) : base(victimRepository)
    {
    }

    public override IQueryable<Victim> GetQuery(string telemetryId)
    {
        return base.GetQuery(telemetryId)
            .Where(x => x.TelemetryId == telemetryId)
            .Where(x => x.DeleteDate == null);
    }
}
