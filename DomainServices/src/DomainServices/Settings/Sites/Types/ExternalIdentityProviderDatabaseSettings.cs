/*
 * Per-site external identity provider configuration, stored as JSON through the base class and
 * cached; unlike most settings here it names an event category, so each committed save emits a
 * synchronization event carrying the settings object.
 */
using Common.Enums.EntityEnums;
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
    public class ExternalIdentityProviderDatabaseSettings : DatabaseSiteSetting<ExternalIdentityProviderSettings>
    {
        public ExternalIdentityProviderDatabaseSettings(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }

        public override SynchronizationEventCategory? EventCategory => SynchronizationEventCategory.ExternalIdentityProviderSettings;

        /// <summary>
        /// The empty initializer leaves the class defaults: provider disabled, PKCE on, and
        /// provider URLs and client values null.
        /// </summary>
        protected override ExternalIdentityProviderSettings DefaultValue => new()
        {
        };
    }
}
