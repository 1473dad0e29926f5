/*
 * Stores the Active Directory settings as a site setting in the database. It is the
 * database-backed setting whose value type is ActiveDirectorySettings, and it names its own
 * synchronization event category.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Settings.Sites.Types
{
    public class ActiveDirectoryDatabaseSetting : DatabaseSiteSetting<ActiveDirectorySettings>
    {
        /// <summary>
        /// Tags this setting with the ActiveDirectoryDatabaseSiteSetting synchronization category.
        /// </summary>
        public override SynchronizationEventCategory? EventCategory => SynchronizationEventCategory.ActiveDirectoryDatabaseSiteSetting;

        /// <summary>
        /// A fresh empty ActiveDirectorySettings on each read; its DomainName, UserPathFilter and
        /// path lists stay null.
        /// </summary>
        protected override ActiveDirectorySettings DefaultValue => new();

        public ActiveDirectoryDatabaseSetting(IRepository<SiteSetting> siteSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, IEntityPropertiesSetterService entityPropertiesSetterService, ISynchronizationEventEmitterService synchronizationEventEmitterService, ILogger logger)
            : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
        }
    }
}
