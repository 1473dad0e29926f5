/*
 * Handles what happens after message number assignment requests complete: the constructor wires
 * the request container, service provider, configuration and logger into the generic job-item
 * processor, and the interval is read from the configuration key below. For each completed batch,
 * OnJobItemsSuccesfullyCompleted resolves its services from the scope it is given and sends one
 * mission message change notification covering every completed item. When this instance's
 * synchronization role is Master, it then passes the same results to
 * PublishAssignGlobalNumberEvents, which publishes them per mission and site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.HostedServices;
using DomainServices.Interfaces.Messages.Access;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using DomainModel.ChangeEvents;
using DomainServices.Services.HostedServices;

namespace DomainServices.Services.Messages.Access;

/// <summary>
/// Hosted service for assign message number requests processing
/// </summary>
internal class AssignMessageNumberRequestProcessor : JobItemsProcessor<IAssignMessageNumberRequestContainer, IJobItemHandler<AssignMessageNumberRequestDto, AssignMessageNumberResultDto>, AssignMessageNumberRequestDto, AssignMessageNumberResultDto>
{
	/// <summary>
	/// Configuration key for execution interval
	/// </summary>
	protected override string ExecutionIntervalKey => "Jobs:AssignMessageNumberRequestProcessor:ExecutionIntervalInMilliseconds";

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="claimsProvider"></param>
	/// <param name="requestContainer"></param>
	/// <param name="serviceProvider"></param>
	/// <param name="configuration"></param>
	/// <param name="logger"></param>
	public AssignMessageNumberRequestProcessor(IHostedServiceSiteClaimsProvider claimsProvider, IAssignMessageNumberRequestContainer requestContainer, IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger) : base(claimsProvider, requestContainer, serviceProvider, configuration, logger, true)
	{
	}
	
	/// <summary>
	/// Executes when job items are successfully completed
	/// </summary>
	/// <param name="serviceScope"></param>
	/// <param name="completedJobItems"></param>
	protected override async Task OnJobItemsSuccesfullyCompleted(IServiceScope serviceScope, List<AssignMessageNumberResultDto> completedJobItems)
	{
	    var missionMessageChangeNotifier = serviceScope.ServiceProvider.GetService<IMissionMessageChangeNotifier>();

	    // A single Add event carries one NumberAssigned entry per completed item, with both its
	    // local and global number, so a batch of N results yields one notification holding N
	    // entries.
	    await missionMessageChangeNotifier.Notify(new MissionMessageChangeEvent
	    {
	        ActionType = ActionTypeEnum.Add,
	        Messages = new List<IMissionMessageChangeInfoEvent>(completedJobItems.Select(x => new MissionMessageChangeNumberAssignedInfoEvent(x.MessageId, x.MissionId, x.SiteId, ActionTypeEnum.Add, MessageChangeTypeEnum.NumberAssigned, x.LocalNumber, x.GlobalNumber, false))),
	    });

	    var synchronizationSettingsService = serviceScope.ServiceProvider.GetService<ISynchronizationSettingsService>();
	    // Only a Master publishes global number events; any other role stops after the local
	    // notification.
	    if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
	    {
	        var messageSynchronizationSubservice = serviceScope.ServiceProvider.GetService<IMessageSynchronizationSubservice>();

	        await PublishAssignGlobalNumberEvents(messageSynchronizationSubservice, completedJobItems);
	    }
	}

	/// <summary>
	/// Publish assign global number events
	/// </summary>
	/// <param name="messageSynchronizationSubservice"></param>
	/// <param name="completedJobItems"></param>
	private async Task PublishAssignGlobalNumberEvents(IMessageSynchronizationSubservice messageSynchronizationSubservice, List<AssignMessageNumberResultDto> completedJobItems)
	{
	    // The anonymous-type key compares MissionId and SiteId by value. For example, three
	    // results for (mission A, site S), (mission A, site S) and (mission B, site S) form two
	    // groups.
	    var missionGroups = completedJobItems.GroupBy(x => new { x.MissionId, x.SiteId });

	    foreach (var missionGroup in missionGroups)
	    {
	        // Each result becomes a request DTO holding its message id, the group's site and the
	        // global number it received.
	        var dtos = missionGroup.Select(x => new AssignMessageNumberRequestDto(x.MessageId, missionGroup.Key.SiteId, x.GlobalNumber)).ToList();

	        // MissionId is nullable, so results without a mission form their own group, which is
	        // skipped and never published.
	        if (missionGroup.Key.MissionId != null)
	        {
	            await messageSynchronizationSubservice.PublishAssignGlobalNumberEvent(dtos, missionGroup.Key.MissionId.Value, missionGroup.Key.SiteId);
	        }
	    }
	}
}
