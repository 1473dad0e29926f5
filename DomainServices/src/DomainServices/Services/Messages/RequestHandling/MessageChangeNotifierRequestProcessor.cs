/*
 * Configures the generic job-items processor for message change notification requests. The type
 * arguments bind the request container, the handler contract and its request and result types. It
 * follows the same shape as the available receivers and senders processor, differing only in types
 * and in the configuration key for its execution interval.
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

internal class MessageChangeNotifierRequestProcessor : JobItemsProcessor<IMessageChangeNotifierRequestContainer, IJobItemHandler<MessageChangeNotifierRequestDto, MessageChangeNotifierResultDto>, MessageChangeNotifierRequestDto, MessageChangeNotifierResultDto>
{
    protected override string ExecutionIntervalKey => "Jobs:MessageChangeNotifierRequestProcessor:ExecutionIntervalInMilliseconds";

    public MessageChangeNotifierRequestProcessor(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IMessageChangeNotifierRequestContainer requestContainer,
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
    {

    }
}
