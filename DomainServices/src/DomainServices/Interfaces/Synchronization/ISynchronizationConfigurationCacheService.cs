/*
 * Internal synchronous get and set pair for a single SynchronizationConfiguration entity.
 */
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Synchronization
{
    internal interface ISynchronizationConfigurationCacheService
    {
        SynchronizationConfiguration Get();

        void Set(
            SynchronizationConfiguration synchronizationConfiguration);
    }
}
