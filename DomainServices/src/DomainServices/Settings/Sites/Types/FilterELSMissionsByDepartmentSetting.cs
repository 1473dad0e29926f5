/*
 * Per-site boolean flag controlling whether ELS missions are filtered by department, kept as JSON
 * text in SiteSetting rows with the base class's caching.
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
    public class FilterELSMissionsByDepartmentSetting : DatabaseSiteSetting<bool>
    {
        /// <summary>
        /// Sites without a row read as false; a save refreshes the shared boolean cache entry for
        /// this site and name after the commit.
        /// </summary>
        protected override bool DefaultValue => false;

        public FilterELSMissionsByDepartmentSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
