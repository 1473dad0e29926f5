/*
 * Supplies the latest synchronization configuration, reading the cache service first and falling
 * back to the database row with the newest DateModified. The database path uses double-checked
 * locking: a static SemaphoreSlim lets one loader in at a time. The cache is checked again inside
 * the lock, so callers that were waiting reuse the first loader's result instead of querying
 * again. The export method wraps the same result in an input contract.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Repositories;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization
{
    internal class SynchronizationConfigurationRetrievingService : ISynchronizationConfigurationRetrievingService
    {
        private readonly ISynchronizationConfigurationRepository<SynchronizationConfiguration> synchronizationConfigurationRepository;
        private readonly ISynchronizationConfigurationCacheService synchronizationConfigurationCacheService;
        /// <summary>
        /// Static, so it serializes loads across every instance of this service in the process, not
        /// per instance. A capacity of 1 makes it a mutex that can be awaited.
        /// </summary>
        private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

        public SynchronizationConfigurationRetrievingService(ISynchronizationConfigurationRepository<SynchronizationConfiguration> synchronizationConfigurationRepository, 
                                                             ISynchronizationConfigurationCacheService synchronizationConfigurationCacheService)
        {
            this.synchronizationConfigurationRepository = synchronizationConfigurationRepository;
            this.synchronizationConfigurationCacheService = synchronizationConfigurationCacheService;
        }

        public async Task<SynchronizationConfiguration> GetLatestConfiguration()
        {
            var configuration = synchronizationConfigurationCacheService.Get();
            if (configuration == null)
            {
                configuration = await GetLatestConfigurationFromDatabase();
            }

            return configuration;
        }

        public async Task<SynchronizationConfigurationFormInputContractBase> GetSynchronizationConfigurationToExport()
        {
            var config = await GetLatestConfiguration();
            return new SynchronizationConfigurationFormInputContractBase(config);
        }

        private async Task<SynchronizationConfiguration> GetLatestConfigurationFromDatabase()
        {
            await semaphoreSlim.WaitAsync();

            try
            {
                // Second check: another caller may have filled the cache while this one waited for
                // the semaphore.
                var configuration = synchronizationConfigurationCacheService.Get();

                if (configuration == null)
                {
                    // The cast exposes GetAll on the repository. With an empty table
                    // FirstOrDefaultAsync yields null and null is cached, so the next call finds
                    // no cached value and queries again.
                    configuration = await ((ISyncRepository<SynchronizationConfiguration>)synchronizationConfigurationRepository).GetAll().OrderByDescending(x => x.DateModified).FirstOrDefaultAsync();
                    synchronizationConfigurationCacheService.Set(configuration);
                }

                return configuration;
            }
            finally
            {
                // Released in finally, so an exception from the query cannot leave the semaphore
                // held and block every later loader.
                semaphoreSlim.Release();
            }

        }
    }
}
