/*
 * Binds the end-share container, handler, job item and result types into the generic job items
 * processor. This class adds only the configuration key for its execution interval and passes its
 * dependencies straight to the base constructor.
 */
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Services.HostedServices;
using Interfaces.Missions;
using Microsoft.Extensions.Configuration;
using Common.Logging;


namespace Services.Missions
{
    public class MissionEndShareProcessor :JobItemsProcessor<IMissionEndShareContainer,IJobItemHandler<Dto.Missions.MissionEndShareDto,MissionEndShareResultDto>, Dto.Missions.MissionEndShareDto,MissionEndShareResultDto>  
    {
        /// <summary>
        /// Configuration path for the interval between runs; the key's last segment says the value
        /// is in milliseconds.
        /// </summary>
        protected override string ExecutionIntervalKey => "Jobs:MissionEndShareProcessor:ExecutionIntervalInMilliseconds";
        public MissionEndShareProcessor(IHostedServiceSiteClaimsProvider claimsProvider, IMissionEndShareContainer requestContainer, IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger)
            : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, false)
        {
        }
    }
}
