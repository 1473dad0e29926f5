/*
 * Queues message numbering requests at service startup for the given site. GetMessageIds resolves
 * a message repository and the synchronization settings from the provider passed in. It selects
 * the ids of messages in the looping statuses that match this instance's role. ExecuteAsync then
 * adds one AssignMessageNumberRequestDto per id to the injected request container, the same
 * container type the request processor is built on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Messages.Access;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace DomainServices.Services.Messages.Access;

/// <summary>
/// Job for seting up looping message numbering requests during service startup
/// </summary>
internal class AssignMessageNumberStartupJob : IStartupJob
{
	private readonly IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="assignMessageNumberRequestContainer"></param>
	public AssignMessageNumberStartupJob(IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer)
	{
		this.assignMessageNumberRequestContainer = assignMessageNumberRequestContainer;
	}
	
	/// <summary>
	/// Executes job
	/// </summary>
	/// <param name="serviceProvider"></param>
	/// <param name="siteId"></param>
	/// <returns></returns>
	public async Task ExecuteAsync(IServiceProvider serviceProvider, Guid siteId)
	{
		var messageIds = await GetMessageIds(serviceProvider);

		foreach (var messageId in messageIds)
		{
			// The TryAdd result is not checked, so an id the container refuses is skipped
			// silently. The query does not filter by site, so every matching message is queued
			// with the siteId passed in here.
			assignMessageNumberRequestContainer.TryAdd(new AssignMessageNumberRequestDto(messageId, siteId));
		}
	}

	/// <summary>
	/// Gets list of message ids with looping statuses
	/// </summary>
	/// <param name="serviceProvider"></param>
	/// <returns></returns>
	private async Task<IEnumerable<Guid>> GetMessageIds(IServiceProvider serviceProvider)
	{
		var messageRepository = serviceProvider.GetService<IRepository<Message>>();
		var synchronizationSettingsService = serviceProvider.GetService<ISynchronizationSettingsService>();

		IQueryable<Message> loopingMessagesQuery = null;
		// A Master picks messages in LoopingMaster; every other role picks LoopingSent or
		// LoopingSend.
		if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Master)
		{
			loopingMessagesQuery = messageRepository
				.GetAll()
				.Where(x => x.Status == MessageStatusEnum.LoopingMaster);
		}
		else
		{
			loopingMessagesQuery = messageRepository
				.GetAll()
				.Where(x =>
					x.Status == MessageStatusEnum.LoopingSent || x.Status == MessageStatusEnum.LoopingSend);
		}

		// Only the ids are projected and materialized, so whole messages are not loaded.
		return await loopingMessagesQuery
				.Select(x => x.Id)
				.ToArrayAsync();
	}
}
