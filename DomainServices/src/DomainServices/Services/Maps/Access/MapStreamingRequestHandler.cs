/*
 * Processes one streaming-request job item by asking IMapStreamingRequestService to expire the
 * request for its map, then reports the outcome as a MapStreamingResultDto.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.Maps;
using DomainServices.Interfaces.HostedServices;

namespace DomainServices.Services.Maps.Access;

internal class MapStreamingRequestHandler : IJobItemHandler<MapStreamingRequestDto, MapStreamingResultDto>
{
    private readonly IMapStreamingRequestService mapStreamingRequestService;

    public MapStreamingRequestHandler(IMapStreamingRequestService mapStreamingRequestService)
    {
        this.mapStreamingRequestService = mapStreamingRequestService;
    }

    public async Task<MapStreamingResultDto> Handle(MapStreamingRequestDto request)
    {
        // Only MapId is passed on; Success is whatever TryExpireRequestAsync returns.
        var success = await mapStreamingRequestService.TryExpireRequestAsync(request.MapId);

        return new MapStreamingResultDto()
        {
            Success = success
        };
    }
}
