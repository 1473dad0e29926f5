/*
 * Defines a boolean site setting defaulting to false over DatabaseSiteSetting. The class adds only
 * the default, and its constructor hands all six dependencies to the base.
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
    public class StartInFullScreenSetting : DatabaseSiteSetting<Boolean>
    {
        /// <summary>
        /// The base class receives false whenever it asks for a default.
        /// </summary>
        protected override Boolean DefaultValue => false;

        public StartInFullScreenSetting(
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
