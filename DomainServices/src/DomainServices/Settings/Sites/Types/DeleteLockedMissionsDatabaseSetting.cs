/*
 * Per-site setting for deleting locked missions, stored as JSON through the base class's cached
 * SiteSetting storage, with no synchronization event on save.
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
    public class DeleteLockedMissionsDatabaseSetting : DatabaseSiteSetting<DeleteLockedMissionsSetting>
    {
        /// <summary>
        /// A new instance per access; with no stored row this yields the feature off and Days 0
        /// from the property initializers.
        /// </summary>
        protected override DeleteLockedMissionsSetting DefaultValue => new DeleteLockedMissionsSetting() { };

        public DeleteLockedMissionsDatabaseSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
