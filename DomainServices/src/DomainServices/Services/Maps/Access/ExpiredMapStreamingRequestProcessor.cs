/*
 * Binds the generic job item processor to the map streaming request container and its handler,
 * typed on the streaming request and result DTOs.
 */
using Common.Logging;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Maps.Access;

internal class ExpiredMapStreamingRequestProcessor : JobItemsProcessor<IMapStreamingRequestContainer, IJobItemHandler<MapStreamingRequestDto, MapStreamingResultDto>,  MapStreamingRequestDto,  MapStreamingResultDto>
{
    /// <summary>
    /// This processor has its own key, separate from the one the two overtaking processors share,
    /// and it sets the execution interval in milliseconds.
    /// </summary>
    protected override string ExecutionIntervalKey => "Jobs:ExpiredMapStreamingRequestsProcessor:ExecutionIntervalInMilliseconds";
    
    
    public ExpiredMapStreamingRequestProcessor(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IMapStreamingRequestContainer requestContainer, 
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) 
        : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
    {
    }
}
