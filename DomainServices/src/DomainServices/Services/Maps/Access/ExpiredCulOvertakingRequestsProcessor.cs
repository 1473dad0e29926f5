/*
 * Binds the generic job item processor to the CUL overtaking request container, whose GetAll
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

internal class ExpiredCulOvertakingRequestsProcessor : JobItemsProcessor<ICulOvertakingRequestsContainer,  IJobItemHandler<CulOvertakingRequestDto, CulOvertakingResultDto>,  CulOvertakingRequestDto,  CulOvertakingResultDto>
{
    /// <summary>
    /// This key is the same one ExpiredMapOvertakingRequestsProcessor reads, so changing the
    /// setting changes the interval of both processors.
    /// </summary>
    protected override string ExecutionIntervalKey => "Jobs:ExpiredMapOvertakingRequestsProcessor:ExecutionIntervalInMilliseconds";
    
    
    public ExpiredCulOvertakingRequestsProcessor(
        IHostedServiceSiteClaimsProvider claimsProvider,
        ICulOvertakingRequestsContainer requestContainer, 
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) 
        : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
    {
    }
}
