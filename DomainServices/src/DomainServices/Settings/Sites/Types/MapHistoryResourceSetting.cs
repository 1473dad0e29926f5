/*
 * Per-site boolean switch for map history resources, stored in SiteSetting rows as JSON and cached
 * by the base class without synchronization events.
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
    public class MapHistoryResourceSetting : DatabaseSiteSetting<bool>
    {
        /// <summary>
        /// Off for sites with no row; after the first lookup the value comes from the static cache
        /// shared by DatabaseSiteSetting&lt;bool&gt; types.
        /// </summary>
        protected override bool DefaultValue => false;

        public MapHistoryResourceSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
