/*
 * Defines the stored site setting for a report logo id as a nullable Guid on top of
 * DatabaseSiteSetting. It passes its six dependencies straight to the base class, which does all
 * reading and writing.
 */
using DomainModel.Security;
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using System;
using DomainModel;
using Interfaces.CommonServices;
using Common.Logging;

namespace DomainServices.Settings.Sites.Types
{
    public class ReportLogoIdSetting : DatabaseSiteSetting<Guid?>
    {
        /// <summary>
        /// The default of Guid? is null, so the default supplied here is no logo id at all.
        /// </summary>
        protected override Guid? DefaultValue => default;

        public ReportLogoIdSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger)
            : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
        }
    }
}
