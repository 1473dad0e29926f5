/*
 * Per-site boolean switch for opening the last mission, stored as JSON in SiteSetting rows and
 * cached by the base class.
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
    public class OpenLastMissionSetting : DatabaseSiteSetting<bool>
    {
        /// <summary>
        /// The only boolean setting here that defaults to true, so a site with no row reads as on
        /// until false is saved.
        /// </summary>
        protected override bool DefaultValue => true;

        public OpenLastMissionSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
