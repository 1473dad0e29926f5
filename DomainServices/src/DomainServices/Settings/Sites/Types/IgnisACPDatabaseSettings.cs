/*
 * Per-site settings for the IgnisACP agent, stored as JSON through the base class, with a fallback
 * object built once per instance.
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
    public class IgnisACPDatabaseSettings : DatabaseSiteSetting<IgnisACPSettings>
    {
        /// <summary>
        /// Public and settable, so the fallback can be replaced after construction; DefaultValue
        /// returns this property.
        /// </summary>
        public IgnisACPSettings defaultSettings { get; set; }

        public IgnisACPDatabaseSettings(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
            // Built once in the constructor with an execution interval of 10000, the agent
            // enabled, Timestamp and Partition at 0, and fixed connection, sender and receiver
            // values.
            defaultSettings = new IgnisACPSettings()
            {
                ExecutionIntervalInMiliseconds = 10000,
                IsEnabled = true,
                DeviceId = 1710,
                Timestamp = 0,
                Partition = 0,
                AcceessToken = "ACCESS_TOKEN_PLACEHOLDER",
                IgnisACPWebSocketAddress = "ws://203.0.113.10:8088/accesscontrolconsumer/accesseventssocket/demo/",
                IgnisACPMessageRestApiAddress = "http://203.0.113.10:8082/ignis/einsatz",
                IgnisACPRestApiKey = "API_KEY_PLACEHOLDER",
                IgnisACPRestApiToken = "API_TOKEN_PLACEHOLDER",
                SenderName = "ELS",
                ReceiverName = "Einsatz"
            }; 
        }
        /// <summary>
        /// Returns the same object each time, unlike the settings here that build a new default per
        /// access, so a caller changing the fallback it receives changes it for later reads on this
        /// instance.
        /// </summary>
        protected override IgnisACPSettings DefaultValue => defaultSettings;
    }
}
