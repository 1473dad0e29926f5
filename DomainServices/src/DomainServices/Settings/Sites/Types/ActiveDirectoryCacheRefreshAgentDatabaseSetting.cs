/*
 * Stores the schedule and state of the Active Directory cache refresh agent as one site setting in
 * the database, through the shared database setting base.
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
    public class ActiveDirectoryCacheRefreshAgentDatabaseSetting : DatabaseSiteSetting<ActiveDirectoryCacheRefreshAgentSetting>
    {
        /// <summary>
        /// The expression body builds a new object on every read, so callers never share or change
        /// one default instance.
        /// </summary>
        protected override ActiveDirectoryCacheRefreshAgentSetting DefaultValue => new();
       
        /// <summary>
        /// All six dependencies pass unchanged to the base class.
        /// </summary>
        public ActiveDirectoryCacheRefreshAgentDatabaseSetting(IRepository<SiteSetting> siteSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, IEntityPropertiesSetterService entityPropertiesSetterService, ISynchronizationEventEmitterService synchronizationEventEmitterService, ILogger logger)
            : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
        }
    }
}
