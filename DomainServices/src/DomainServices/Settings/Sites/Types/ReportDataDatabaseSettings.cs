/*
 * Per-site report data settings, stored as JSON through the base class and cached, with no event
 * category, so saves emit no synchronization event.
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
    public class ReportDataDatabaseSettings : DatabaseSiteSetting<ReportDataSettings>
    {
        /// <summary>
        /// A new ReportDataSettings per access, so a site with no stored row gets that type's
        /// freshly constructed state rather than null.
        /// </summary>
        protected override ReportDataSettings DefaultValue => new ReportDataSettings();

        public ReportDataDatabaseSettings(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
