/*
 * Narrows GetAll to requests whose Deadline is at or before the current UTC time, returning a list
 * so callers get a fixed snapshot of expired entries.
 */
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Services.HostedService;

namespace DomainServices.Services.Maps.Access;

public class CulOvertakingRequestsContainer : BaseJobItemsContainer<CulOvertakingRequestDto>,  ICulOvertakingRequestsContainer
{
    public override IEnumerable<CulOvertakingRequestDto> GetAll(Guid siteId)
    {
        return base.GetAll(siteId)
            .Where(v => v.Deadline <= DateTime.UtcNow)
            .ToList();
    }
}
