/*
 * Site setting for the default map configuration, stored as JSON in the per-site SiteSetting rows,
 * cached, and saved without a synchronization event.
 */
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using DomainServices.Interfaces.Synchronization;

namespace DomainServices.Settings.Sites.Types
{
    public class DefaultMapDatabaseSiteSetting : DatabaseSiteSetting<DefaultMapSiteSetting>
    {

        public DefaultMapDatabaseSiteSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }

        /// <summary>
        /// Builds a new DefaultMapSiteSetting on every access, so callers reading a site with no
        /// stored row get the class's property defaults and can change them without affecting later
        /// reads.
        /// </summary>
        protected override DefaultMapSiteSetting DefaultValue => new DefaultMapSiteSetting() { };
    }
}
