/*
 * Configures the generic job-items processor for available receivers and senders requests. The
 * type arguments pair the request container with the handler contract and its request and result
 * types. The class itself adds only the configuration key for its execution interval and passes
 * its dependencies to the base constructor.
 */
using Common.Logging;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Services.HostedService;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Messages.RequestHandling;

internal class AvailableMessageReceiversAndSendersRequestProcessor : JobItemsProcessor<IAvailableMessageReceiversAndSendersRequestContainer, IJobItemHandler<AvailableMessageReceiversAndSendersRequestDto, AvailableMessageReceiversAndSendersResultDto>, AvailableMessageReceiversAndSendersRequestDto, AvailableMessageReceiversAndSendersResultDto>
{
    /// <summary>
    /// The configuration path is specific to this job, so its interval can be set apart from other
    /// processors.
    /// </summary>
    protected override string ExecutionIntervalKey => "Jobs:AvailableMessageReceiversAndSendersRequestProcessor:ExecutionIntervalInMilliseconds";

    public AvailableMessageReceiversAndSendersRequestProcessor(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IAvailableMessageReceiversAndSendersRequestContainer requestContainer,
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
    {

    }
}
