/*
 * Runs message-existence requests as a background job by specializing the generic
 * JobItemsProcessor with the request container, the handler interface for message-existence
 * requests and their DTO types. The class itself adds only the configuration key for the run
 * interval.
 */
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Services.HostedServices;
using Microsoft.Extensions.Configuration;
using Common.Logging;

namespace DomainServices.Services.Messages.RequestHandling;

internal class MessageExistenceRequestProcessor(
        IHostedServiceSiteClaimsProvider claimsProvider,
        IMessageExistenceRequestContainer requestContainer,
        IServiceProvider serviceProvider,
        IConfiguration configuration,
        ILogger logger) : JobItemsProcessor<IMessageExistenceRequestContainer, IJobItemHandler<MessageExistenceRequestDto, MessageExistenceResultDto>, MessageExistenceRequestDto, MessageExistenceResultDto>(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
{
    /// <summary>
    /// The colon-separated key is how IConfiguration addresses nested sections, so in JSON settings
    /// this value sits under Jobs, then MessageExistenceRequestProcessor.
    /// </summary>
    protected override string ExecutionIntervalKey => "Jobs:MessageExistenceRequestProcessor:ExecutionIntervalInMilliseconds";
}
