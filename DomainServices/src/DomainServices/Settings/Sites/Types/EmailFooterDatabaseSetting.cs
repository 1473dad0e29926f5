/*
 * Per-site email footer text and organization, stored as JSON through the base class and cached,
 * with no synchronization event on save.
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
    public class EmailFooterDatabaseSetting : DatabaseSiteSetting<EmailFooterSetting>
    {
        /// <summary>
        /// A fresh object per access, so with no stored row both Text and Organization come back
        /// null rather than the whole setting being null.
        /// </summary>
        protected override EmailFooterSetting DefaultValue => new EmailFooterSetting() { };

        public EmailFooterDatabaseSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
