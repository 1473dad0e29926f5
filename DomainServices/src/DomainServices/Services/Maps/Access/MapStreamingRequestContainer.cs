/*
 * Narrows the base job-item container's per-site listing to requests whose deadline has already
 * passed, so GetAll returns only expired streaming requests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Services.HostedService;

namespace DomainServices.Services.Maps.Access;

internal class MapStreamingRequestContainer : BaseJobItemsContainer<MapStreamingRequestDto>, IMapStreamingRequestContainer
{
    public override IEnumerable<MapStreamingRequestDto> GetAll(Guid siteId)
    {
        // A deadline equal to the current time counts as passed.
        return base.GetAll(siteId).Where(v => v.Deadline <= DateTime.UtcNow).ToList();
    }
}
