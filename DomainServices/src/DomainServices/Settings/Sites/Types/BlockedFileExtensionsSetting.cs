/*
 * Stores the site's blocked file extensions as a list of contracts in one database site setting.
 * It reports changes under its own synchronization event category.
 */
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Administration.BlockedFileExtensions;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Settings.Sites.Types
{
    public class BlockedFileExtensionsSetting : DatabaseSiteSetting<List<BlockedFileExtensionContract>>
    {
        /// <summary>
        /// Tags this setting with the BlockedFileExtensionSetting synchronization category.
        /// </summary>
        public override SynchronizationEventCategory? EventCategory => SynchronizationEventCategory.BlockedFileExtensionSetting;
        /// <summary>
        /// Each read returns a new empty list, so an unset setting means no blocked extensions.
        /// Changing the returned list does not alter later defaults.
        /// </summary>
        protected override List<BlockedFileExtensionContract> DefaultValue => new();

        public BlockedFileExtensionsSetting(IRepository<SiteSetting> siteSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, IEntityPropertiesSetterService entityPropertiesSetterService, ISynchronizationEventEmitterService synchronizationEventEmitterService, ILogger logger)
            : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
        }
    }
}
