/*
 * Stores the master's synchronization state in the SynchronizationMaster table and treats the
 * first row returned as the current state. Reading before any row exists gives
 * ConnectionNotAvailable. The first update creates the row, so callers need no separate setup
 * step.
 */
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Internal.Management {
    public class SynchronizationMasterStateManager : ISynchronizationMasterStateManager {
        private readonly IRepository<SynchronizationMaster> synchronizationMasterRepository;

        public SynchronizationMasterStateManager(IRepository<SynchronizationMaster> synchronizationMasterRepository) {
            this.synchronizationMasterRepository = synchronizationMasterRepository;   
        }

        public async Task<SynchronizationMasterStateEnum> GetMasterSynchronizationState() {
            var entity = await synchronizationMasterRepository.GetFirstOrDefaultAsync();

            return entity?.State ?? SynchronizationMasterStateEnum.ConnectionNotAvailable;
        }

        public async Task UpdateMasterSynchronizationState(SynchronizationMasterStateEnum state) {
            var entity = await synchronizationMasterRepository.GetFirstOrDefaultAsync();

            // With no row yet, a new one holding the state is added. Later calls find that row and
            // update it in place rather than adding more.
            if (entity == null) {
                await synchronizationMasterRepository.AddAsync(new SynchronizationMaster() { State = state });
            }
            else {
                entity.State = state;
                await synchronizationMasterRepository.UpdateAsync(entity);
            }
        }
    }

}
