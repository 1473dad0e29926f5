/*
 * Keeps the client-wide synchronization record, which the code takes as the first row of the
 * SynchronizationClient repository. InitializeClient creates that row when none exists. The
 * settings, state and update methods go through GetSynchronizationClientEntity, which throws
 * SynchronizationException until the row is there. Updates load the row, change fields in place
 * and save it with UpdateAsync.
 */
using System;
using System.Threading.Tasks;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Synchronization;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Internal.Management
{
	public class SynchronizationClientStateManager : ISynchronizationClientStateManager
	{
		private readonly IRepository<SynchronizationClient> synchronizationClientRepository;

		public SynchronizationClientStateManager(IRepository<SynchronizationClient> synchronizationClientRepository)
		{
			this.synchronizationClientRepository = synchronizationClientRepository;
		}

		/// <summary>
		/// Unlike the settings, state and update methods, this reads the first client row without
		/// the not-initialized check, so a missing row is not reported as SynchronizationException
		/// here.
		/// </summary>
		public async Task<Guid?> GetLastSynchronizedEventId()
		{
			var syncRecord = await synchronizationClientRepository.GetFirstOrDefaultAsync();

			return syncRecord.LastSynchronizedGlobalEventId;
		}

		public async Task<SynchronizationClientSettingsContract> GetSynchronizationClientSettings()
		{
			var client=await GetSynchronizationClientEntity();
            return new SynchronizationClientSettingsContract()
			{
				AllowElsMissionSynchronization = client.AllowElsMissionSynchronization,
                UseDepartmentMissionAccess = client.UseDepartmentMissionAccess,
                OnlyActiveMissionSynchronization=client.OnlyActiveMissionSynchronization,
                FullSynchronization = client.FullSynchronization
            };

        }

        public async Task<SynchronizationClientStateDto> GetSynchronizationClientState()
		{
			var syncRecord = await GetSynchronizationClientEntity();
            var syncMemberDto = new SynchronizationClientStateDto(syncRecord.SynchronizationQueueName, syncRecord.State);

            return syncMemberDto;
		}

		public async Task InitializeClient()
		{
			 // Calling this again is harmless: a row is added only when no client row exists, and
			 // it starts with no last synchronized event and the NoSynchronization state.
			 if (await synchronizationClientRepository.GetFirstOrDefaultAsync() == null)
				await synchronizationClientRepository.AddAsync(new SynchronizationClient()
				{
					LastSynchronizedGlobalEventId = null,
					State = SynchronizationClientStateEnum.NoSynchronization,
				});
		}

        public SynchronizationClientModeEnum GetClientSyncMode()
        {
            // Blocks on the asynchronous query through Result; with no client row the mode
            // defaults to Connected, and only IsAlwaysOffline switches it to AlwaysOffline.
            var syncData = synchronizationClientRepository.GetFirstOrDefaultAsync().Result;

            if (syncData != null)
            {
                return syncData.IsAlwaysOffline ? SynchronizationClientModeEnum.AlwaysOffline : SynchronizationClientModeEnum.Connected;
            }

            return SynchronizationClientModeEnum.Connected;
        }

        public async Task UpdateClientSynchronizationState(SynchronizationClientStateEnum synchronizationClientStateEnum, string globalQueueName)
		{
			var clientRecord =await GetSynchronizationClientEntity();

			clientRecord.State = synchronizationClientStateEnum;
			clientRecord.SynchronizationQueueName = globalQueueName;

            await synchronizationClientRepository.UpdateAsync(clientRecord);

		}

		/// <summary>
		/// Overwrites the stored global event id with eventId; the row must already exist, or
		/// GetSynchronizationClientEntity throws.
		/// </summary>
		public async Task UpdateLastSynchronizedEvent(Guid eventId)
		{
			var clientRecord = await GetSynchronizationClientEntity();

			clientRecord.LastSynchronizedGlobalEventId = eventId;

			await synchronizationClientRepository.UpdateAsync(clientRecord);
		}

		private async Task<SynchronizationClient> GetSynchronizationClientEntity()
		{
			var client = await (synchronizationClientRepository.GetFirstOrDefaultAsync());

			if (client == null)
				throw new SynchronizationException("Synchronization client not initialized");

			return client;
		}
	}
}
