/*
 * Pairs the modification date for a synchronized entity with the publish-immediately flag held by
 * SynchronizationParams.
 */
namespace DomainServices.Contracts.Synchronization.Common
{
    public class SynchronizationModificationParams : SynchronizationParams
    {
        public SynchronizedEntityModificationParams SyncedEntityParams { get; set; }

        public SynchronizationModificationParams(
            SynchronizedEntityModificationParams syncedEntityParams, bool publishImmediately) :
            base(publishImmediately)
        {
            SyncedEntityParams = syncedEntityParams;
        }
    }
}
