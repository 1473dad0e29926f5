/*
 * Reads and announces person-found results as map markers. GetAll queries a mission's results that
 * are marked visible and have both coordinates, and turns them into marker DTOs. The Send methods
 * publish deleted or updated notifications through MediatR's IMediator. The updated notification
 * uses the same visibility and coordinate test as GetAll, so published updates match what the
 * query would return. Every Send method reads MissionId through the result's MissionResource
 * navigation, so callers must pass results with that navigation loaded.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Resources;
using DomainServices.Notifications.Markers;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace DomainServices.Services.Resources;

internal class SSRPersonFoundMarkerSubservice : ISSRPersonFoundMarkerSubservice
{
    private readonly IMediator mediator;
    private readonly IRepository<MissionResourceSSRResult> ssrResultRepository;

    public SSRPersonFoundMarkerSubservice(IMediator mediator, IRepository<MissionResourceSSRResult> ssrResultRepository)
    {
        this.mediator = mediator;
        this.ssrResultRepository = ssrResultRepository;
    }

    public async Task<IEnumerable<SSRPersonFoundMarkerDto>> GetAll(Guid missionId)
    {
        // The constant is captured in the query expression, so Entity Framework compares
        // IsVisibleOnMap with true in SQL.
        const bool shouldBeVisibleOnMap = true;

        // The null checks on Latitude and Longitude in the filter are what make the .Value reads
        // in the projection hold. The mission test goes through the MissionResource navigation,
        // which is translated into a join.
        var ssrPersonFoundMarkers = await (from e in ssrResultRepository.GetMany(x => x.IsVisibleOnMap == shouldBeVisibleOnMap && x.Latitude != null && x.Longitude != null && x.MissionResource.MissionId == missionId)
                                           select new SSRPersonFoundMarkerDto
                                           {
                                               // The projection runs in the database, so MissionId
                                               // and MissionResourceName come from the joined
                                               // mission resource and need no loading of the
                                               // navigation.
                                               DetectionDateTime = e.DetectionDateTime,
                                               MapLatitude = e.Latitude.Value,
                                               MapLongitude = e.Longitude.Value,
                                               MissionId = e.MissionResource.MissionId,
                                               MissionResourceId = e.MissionResourceId,
                                               SiteId = e.SiteId,
                                               SSRResultId = e.Id,
                                               PersonIndex = e.PersonIndex,
                                               MissionResourceName = e.MissionResource.Name
                                           }).ToListAsync();

        return ssrPersonFoundMarkers;
    }

    /// <summary>
    /// A null MissionResource on the result throws NullReferenceException here, before anything is
    /// published.
    /// </summary>
    public async Task SendMarkerDeletedNotification(MissionResourceSSRResult ssrResult)
    {
        var notification = new SSRPersonFoundMarkerDeleted()
        {
            MissionId = ssrResult.MissionResource.MissionId,
            SiteId = ssrResult.SiteId,
            SSRResultsId = new List<Guid>() { ssrResult.Id },
            PersonIndexes = new List<int>() { ssrResult.PersonIndex }
        };

        await mediator.Publish(notification);
    }

    public async Task SendMarkerDeletedNotification(IEnumerable<MissionResourceSSRResult> ssrResults)
    {
        // An empty sequence publishes nothing.
        if (ssrResults.Any())
        {
            // Mission and site are taken only from the first result, so every result in the batch
            // is reported under that mission and site.
            var firstSSRResult = ssrResults.First();
            // Both lists are projected from the same sequence in the same order, so entry i of
            // SSRResultsId and entry i of PersonIndexes describe the same result.
            var notification = new SSRPersonFoundMarkerDeleted()
            {
                MissionId = firstSSRResult.MissionResource.MissionId,
                SiteId = firstSSRResult.SiteId,
                SSRResultsId = ssrResults.Select(x => x.Id).ToList(),
                PersonIndexes = ssrResults.Select(x => x.PersonIndex).ToList()
            };

            await mediator.Publish(notification);
        }
    }

    public async Task SendMarkerUpdatedNotification(MissionResourceSSRResult ssrResult)
    {
        // A result that is hidden or lacks a coordinate publishes nothing at all, and no deletion
        // is sent in its place.
        if (ssrResult.IsVisibleOnMap && ssrResult.Latitude != null && ssrResult.Longitude != null)
        {
            var notification = new SSRPersonFoundMarkerUpdated()
            {
                DetectionDateTime = ssrResult.DetectionDateTime,
                MapLatitude = ssrResult.Latitude.Value,
                MapLongitude = ssrResult.Longitude.Value,
                MissionId = ssrResult.MissionResource.MissionId,
                MissionResourceId = ssrResult.MissionResourceId,
                SiteId = ssrResult.SiteId,
                SSRResultId = ssrResult.Id,
                PersonIndex = ssrResult.PersonIndex,
                MissionResourceName = ssrResult.MissionResource.Name,
            };

            await mediator.Publish(notification);
        }
    }
}
