/*
 * Per-site boolean marking whether initial data has already been selected, stored as JSON text
 * through the base class and cached per site and name.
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
    public class IsInitialDataAlreadySelectedSetting : DatabaseSiteSetting<bool>
    {
        /// <summary>
        /// False until a save writes true; the first read of a site without a row caches null,
        /// which keeps answering false until the next save.
        /// </summary>
        protected override bool DefaultValue => false;

        public IsInitialDataAlreadySelectedSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
