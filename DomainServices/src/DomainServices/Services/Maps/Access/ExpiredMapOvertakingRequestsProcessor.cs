/*
 * Binds the generic job item processor to the map overtaking request container, whose GetAll
 * yields only requests past their deadline, and to the handler that accepts them.
 */
using Common.Logging;
using DomainServices.Dto.Maps.Events.Access;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Maps.Access;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Maps.Access;

internal class ExpiredMapOvertakingRequestsProcessor : JobItemsProcessor<IMapOvertakingRequestsContainer, IJobItemHandler<MapOvertakingRequestDto, MapOvertakingResultDto>,  MapOvertakingRequestDto,  MapOvertakingResultDto>
{
    /// <summary>
    /// The key is shared with ExpiredCulOvertakingRequestsProcessor, so changing this setting
    /// changes the execution interval of both processors.
    /// </summary>
    protected override string ExecutionIntervalKey => "Jobs:ExpiredMapOvertakingRequestsProcessor:ExecutionIntervalInMilliseconds";
    
    
    public ExpiredMapOvertakingRequestsProcessor(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IMapOvertakingRequestsContainer requestContainer, 
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) 
        : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
    {
    }
}
