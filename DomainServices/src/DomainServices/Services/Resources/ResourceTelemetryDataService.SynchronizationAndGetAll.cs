/*
 * Supplies resource positions as markers for a mission. GetAll runs one database query joining the
 * service's telemetry and mission-resource sources, filters it to the requested mission, and
 * materialises the rows asynchronously into ResourceMarkerDto objects.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Services.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;


namespace DomainServices.Services.Resources;

public partial class ResourceTelemetryDataService : IResourceTelemetryDataService
{
    #region ISynchronizedAdministrativeEntityService

    public async Task Add(ResourceTelemetryDataContract inputContract)
    {
    }

    public async Task Edit(ResourceTelemetryDataContract inputContract)
    {
    }

    public async Task Delete(ListIdsContract input)
    {
    }
    #endregion

    #region IResourceTelemetryDataService

    /// <summary>
    /// Joins telemetry to mission resources on ResourceId and keeps only the mission resources
    /// of the given missionId, each marker tagged with the MissionId of its own mission
    /// resource.
    /// </summary>
    public async Task<List<ResourceMarkerDto>> GetAll(Guid missionId)
    {
        // The join yields one marker for each matching pair, so if a resource has two assignment
        // rows in the mission, each of its telemetry rows appears twice. The whole expression runs
        // in the database only when ToListAsync is awaited.
        return await
        (from resourceTelemetryData in _resourceTelemetryDatas
        join missionResource in _missionResources on resourceTelemetryData.ResourceId equals missionResource.ResourceId
        where missionResource.MissionId == missionId
        select new ResourceMarkerDto
        {
            // Entity Framework translates the Resource navigation read for the name into the same
            // query, so no extra round trip is made per marker.
            MapLatitude = resourceTelemetryData.Latitude,
            MapLongitude = resourceTelemetryData.Longitude,
            ResourceDataTimestamp = resourceTelemetryData.ResourceDataTimestamp,
            MissionId = missionResource.MissionId,
            MissionResourceId = resourceTelemetryData.ResourceId,
            MissionResourceName = resourceTelemetryData.Resource.Name
        }).ToListAsync();

    }

    #endregion
}
