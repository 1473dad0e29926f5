/*
 * Per-site boolean switch for virus scanning, stored as JSON "true" or "false" in a SiteSetting
 * row and cached by the base class.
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
    public class EnableVirusScanSetting : DatabaseSiteSetting<bool>
    {
        /// <summary>
        /// A site with no row, or a stored null, reads as false; once saved, the cached text
        /// answers reads until the next save.
        /// </summary>
        protected override bool DefaultValue => false;

        public EnableVirusScanSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
