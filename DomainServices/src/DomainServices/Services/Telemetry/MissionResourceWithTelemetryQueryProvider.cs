/*
 * Narrows the inherited telemetry query to mission resources that are not deleted and whose linked
 * resource is active, not deleted and carries the given telemetry id.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Telemetry;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Telemetry;

internal class
    MissionResourceWithTelemetryQueryProvider : EntityWithTelemetryQueryProvider<MissionResource>,
        IMissionResourceWithTelemetryQueryProvider
{
    public MissionResourceWithTelemetryQueryProvider(IRepository<MissionResource> missionResourceRepository) :
        base(missionResourceRepository)
    {
    }

    public override IQueryable<MissionResource> GetQuery(string telemetryId)
    {
        // The filters stack on the base query, so a row must pass the base conditions and all
        // three below.
        return base.GetQuery(telemetryId)
            .Where(x => x.Resource.IsActive && x.Resource.DeleteDate == null)
            .Where(x => x.Resource.TelemetryId == telemetryId)
            .Where(x => x.DeleteDate == null);
    }
}
