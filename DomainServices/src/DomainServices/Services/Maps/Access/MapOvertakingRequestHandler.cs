/*
 * Runs when the job processor hands over a map overtaking request, builds a contract from the map
 * and the requested user's id, and accepts it through the event path of the map overtaking
 * service.
 */
using Contracts.Maps;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Maps.Access;

namespace DomainServices.Services.Maps.Access;

internal class MapOvertakingRequestHandler : IJobItemHandler<MapOvertakingRequestDto, MapOvertakingResultDto>
{
    private IMapOvertakingRequestService mapOvertakingRequestService;

    public MapOvertakingRequestHandler(IMapOvertakingRequestService mapOvertakingRequestService)
    {
        this.mapOvertakingRequestService = mapOvertakingRequestService;
    }
    
    public async Task<MapOvertakingResultDto> Handle(MapOvertakingRequestDto request)
    {
        // UserId carries the requested user, not the overtaking user.
        var contract = new MapOvertakingRequestContract
        {
            MapId = request.MapId,
            UserId = request.RequestedUserId
        };
        
        var success = await mapOvertakingRequestService.TryAcceptRequestAsyncFromEvent(contract);
        
        return new MapOvertakingResultDto { Success = success };
    }
}
