/*
 * Holds one SynchronizationConfiguration in an instance field, with no expiry or locking. Get
 * returns null until Set is called, and Set(null) empties it again.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization;

namespace DomainServices.Services.Synchronization
{
    internal class SynchronizationConfigurationCacheService : ISynchronizationConfigurationCacheService
    {
        private SynchronizationConfiguration synchronizationConfiguration;

        public SynchronizationConfiguration Get()
        {
            return synchronizationConfiguration;
        }

        public void Set(SynchronizationConfiguration synchronizationConfiguration)
        {
            this.synchronizationConfiguration = synchronizationConfiguration;
        }
    }
}
