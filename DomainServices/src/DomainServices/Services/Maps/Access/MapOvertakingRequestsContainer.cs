/*
 * Narrows GetAll to map overtaking requests whose Deadline is at or before the current UTC time,
 * copying them into a list as a snapshot.
 */
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Services.HostedService;

namespace DomainServices.Services.Maps.Access;

public class MapOvertakingRequestsContainer : BaseJobItemsContainer<MapOvertakingRequestDto>,  IMapOvertakingRequestsContainer
{
    public override IEnumerable<MapOvertakingRequestDto> GetAll(Guid siteId)
    {
        return base.GetAll(siteId)
            .Where(v => v.Deadline <= DateTime.UtcNow)
            .ToList();
    }
}
