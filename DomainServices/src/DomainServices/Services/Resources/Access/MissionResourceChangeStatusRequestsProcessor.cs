/*
 * Runs change-status requests through the generic job-items processor, wiring in the request
 * container and the handler interface for those requests.
 */
using DomainServices.Dto.Container.MissionResource;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Resources.Access;
using DomainServices.Services.HostedServices;
using Common.Logging;
using Microsoft.Extensions.Configuration;
using System;

namespace DomainServices.Services.Resources.Access
{
    internal class MissionResourceChangeStatusRequestsProcessor : JobItemsProcessor<IMissionResourceChangeStatusRequestsContainer, IJobItemHandler<MissionResourceChangeStatusRequestDto, MissionResourceChangeStatusResultDto>, MissionResourceChangeStatusRequestDto, MissionResourceChangeStatusResultDto>
    {
        /// <summary>
        /// Configuration key that holds this processor's run interval in milliseconds.
        /// </summary>
        protected override string ExecutionIntervalKey => "Jobs:MissionResourceChangeStatusRequestsProcessor:ExecutionIntervalInMilliseconds";

        /// <summary>
        /// Every dependency is passed straight to the base constructor, along with a fixed false
        /// flag.
        /// </summary>
        public MissionResourceChangeStatusRequestsProcessor(IHostedServiceSiteClaimsProvider claimsProvider,
            IMissionResourceChangeStatusRequestsContainer requestContainer,
            IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger)
            : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
        {
        }
    }
}
