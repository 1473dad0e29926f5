/*
 * Per-site state settings for the IgnisACP agent, stored as JSON through the base class, with one
 * fallback object created per instance in the constructor.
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
    public class IgnisACPStateDatabaseSettings : DatabaseSiteSetting<IgnisACPStateSettings>
    {
        public IgnisACPStateSettings defaultSettings { get; set; }

        public IgnisACPStateDatabaseSettings(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
            // Interval 10000, enabled, and Offset 28264 are used whenever the site has no stored
            // row.
            defaultSettings = new IgnisACPStateSettings()
            {
                ExecutionIntervalInMiliseconds = 10000,
                IsEnabled = true,
                Offset = 28264
            };
        }
        /// <summary>
        /// Hands back the same instance on every call, so edits to the returned fallback persist
        /// for this object.
        /// </summary>
        protected override IgnisACPStateSettings DefaultValue => defaultSettings;
    }
}
