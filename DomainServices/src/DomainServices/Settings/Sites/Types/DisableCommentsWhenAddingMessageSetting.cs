/*
 * Per-site boolean flag for disabling comments when a message is added, stored as JSON text in
 * SiteSetting rows and cached by the base class.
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
    public class DisableCommentsWhenAddingMessageSetting : DatabaseSiteSetting<bool>
    {
        /// <summary>
        /// Applies when the site has no row; the cache for DatabaseSiteSetting&lt;bool&gt; is
        /// shared with the other boolean settings, separated by the setting name in the key.
        /// </summary>
        protected override bool DefaultValue => false;

        public DisableCommentsWhenAddingMessageSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
