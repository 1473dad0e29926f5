/*
 * Chooses which synchronization clients an outgoing event is addressed to by filling its Headers
 * list. On a client node, the event is addressed to the node's own client name. On a master node,
 * a non-mission event with an empty header list is sent to all clients. A mission event gets the
 * client names cached for its mission. When the cache is empty, it gets the active clients flagged
 * to synchronize that mission, read from the repository and then cached. The remaining methods
 * read or change the per-mission cache only.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

public class SynchronizationEventRouterService : ISynchronizationEventRouterService
{
	private readonly ISynchronizationSettingsService synchronizationSettingsService;
	private readonly IRepository<SynchronizationMasterClientMission> synchronizationClientMissionRepository;
	private readonly ISynchronizationMissionSharingCache synchronizationCache;

	public SynchronizationEventRouterService(ISynchronizationSettingsService synchronizationSettingsService,
		IRepository<SynchronizationMasterClientMission> synchronizationClientMissionRepository,
		ISynchronizationMissionSharingCache synchronizationCache)
	{
		this.synchronizationSettingsService = synchronizationSettingsService;
		this.synchronizationClientMissionRepository = synchronizationClientMissionRepository;
		this.synchronizationCache = synchronizationCache;
	}

	public async Task AssignClients(BaseSynchronizationEvent synchronizationEvent)
	{
		// On a client node, any existing headers are replaced with the node's own client name.
		if (synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client)
		{
			synchronizationEvent.Headers = new List<string>
			{
				synchronizationSettingsService.GetSynchronizationClientInfo().ClientName
			};
			return;
		}

		if (synchronizationEvent is not BaseMissionSynchronizationEvent missionSyncEvent)
		{
			// Only an existing empty list is replaced. A null Headers gives a null Count, which is
			// not equal to 0, so it stays null, and a non-empty list is kept as given.
			if (synchronizationEvent.Headers?.Count == 0)
			{
				synchronizationEvent.Headers = new List<string>
				{
					SynchronizationNamingHelper.AllClientsString
				};
			}

			return;
		}

		var cachedHeaders = synchronizationCache.GetHeaders(missionSyncEvent.MissionId);

		// An empty cached list counts as a miss and falls through to the database query.
		if (cachedHeaders is not null && cachedHeaders.Any())
		{
			missionSyncEvent.Headers = cachedHeaders;
			return;
		}

		var clients = await GetClientsSynchronizedForMission(missionSyncEvent.MissionId);

		// With no matching clients, the headers are left untouched and nothing is cached, so the
		// next event for this mission queries again.
		if (!clients.Any()) return;

		synchronizationCache.SetHeaders(missionSyncEvent.MissionId, clients);
		missionSyncEvent.Headers = clients;
	}

	private async Task<List<string>> GetClientsSynchronizedForMission(Guid missionId)
	{
		bool shouldSynchronize = true;
		bool isActive = true;
		// Both the mission link and the client must be enabled for a client name to be returned.
		return await synchronizationClientMissionRepository.GetMany(a =>
			    a.MissionId == missionId && a.ShouldSynchronize == shouldSynchronize &&
			    a.SynchronizationClient.IsActive == isActive)
		  .Select(a => a.SynchronizationClient.Name)
		  .ToListAsync();
	}

	public void AssignClientToMission(Guid missionId, string client)
	{
		// Changes only the cache. The persisted client-mission rows are not touched.
		synchronizationCache.AssignClient(missionId, client);
	}

	public List<string> GetHeadersForMission(Guid missionId)
	{
		// Never returns null; a mission with no cache entry gives an empty list.
		return synchronizationCache.GetHeaders(missionId) ?? new List<string>();
	}

	public void RemoveClientFromMission(Guid missionId, string client)
	{
		synchronizationCache.RemoveClient(missionId, client);
	}
}
