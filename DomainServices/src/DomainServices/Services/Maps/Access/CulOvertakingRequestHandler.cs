/*
 * Runs when the job processor hands over a CUL overtaking request, accepting it through the
 * request service by the requested user's id and wrapping the true or false outcome in a result
 * DTO.
 */
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Maps.Access;

namespace DomainServices.Services.Maps.Access;

internal class CulOvertakingRequestHandler : IJobItemHandler<CulOvertakingRequestDto,  CulOvertakingResultDto>
{
    private readonly ICulOvertakingRequestService culOvertakingRequestService;
    
    public CulOvertakingRequestHandler(ICulOvertakingRequestService culOvertakingRequestService)
    {
        this.culOvertakingRequestService = culOvertakingRequestService;
    }


    public async Task<CulOvertakingResultDto> Handle(CulOvertakingRequestDto request)
    {
        // Returns false when no matching entry is left in the container.
        var success = await culOvertakingRequestService.TryAcceptRequestByKeyAsync(request.RequestedUserId);

        return new CulOvertakingResultDto { Success = success };
    }
}
