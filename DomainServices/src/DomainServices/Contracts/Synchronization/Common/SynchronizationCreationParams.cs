/*
 * Pairs the creation data for a synchronized entity with the publish-immediately flag held by
 * SynchronizationParams.
 */
namespace DomainServices.Contracts.Synchronization.Common
{
    public class SynchronizationCreationParams : SynchronizationParams
    {
        public SynchronizedEntityCreationParams SyncedEntityParams { get; set; }

        public SynchronizationCreationParams(SynchronizedEntityCreationParams syncedEntityParams, bool publishImmediately):
            base(publishImmediately)
        { 
            SyncedEntityParams = syncedEntityParams;
        }
    }
}
