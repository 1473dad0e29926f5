/*
 * Defines the site setting that holds TetraControlSettings on top of DatabaseSiteSetting, with a
 * default object built in the constructor.
 */
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Security;
using DomainServices.Interfaces.Synchronization;
using DomainModel;
using Interfaces.CommonServices;
using Common.Logging;

namespace DomainServices.Settings.Sites.Types
{
    public class TetraControlDatabaseSetting : DatabaseSiteSetting<TetraControlSettings>
    {
        /// <summary>
        /// Built once per instance, and DefaultValue returns this same object each time, so changes
        /// a caller makes to it show up in later defaults from this instance.
        /// </summary>
        private readonly TetraControlSettings defaultSettings;

        protected override TetraControlSettings DefaultValue => defaultSettings;

        public TetraControlDatabaseSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger)
            : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
            // The default has a 10000 interval, is disabled, and uses the literal address text
            // shown.
            defaultSettings = new TetraControlSettings()
            {
                ExecutionIntervalInMiliseconds = 10000,
                IsEnabled = false,
                TetraAddress = "test",
            };
        }
    }
}
