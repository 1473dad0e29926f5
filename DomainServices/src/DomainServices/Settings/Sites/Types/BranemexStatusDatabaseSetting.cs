/*
 * Stores the Branemex status as a database site setting. It turns caching off and keeps the base
 * default value.
 */
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Settings.Sites.Types
{
    internal class BranemexStatusDatabaseSetting : DatabaseSiteSetting<BranemexStatusSetting>
    {
        /// <summary>
        /// With this set to false the base class is told not to cache the value. Each read can then
        /// see status changes written elsewhere.
        /// </summary>
        protected override bool IsCachedValue => false;

        public BranemexStatusDatabaseSetting(IRepository<SiteSetting> siteSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService, ISynchronizationEventEmitterService synchronizationEventEmitterService, ILogger logger)
            : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
        }
    }
}
