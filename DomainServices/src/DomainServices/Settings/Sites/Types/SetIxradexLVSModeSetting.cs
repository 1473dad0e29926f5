/*
 * Defines a boolean site setting with a false default on top of DatabaseSiteSetting. Reading,
 * writing and everything else come from the base class, which gets the six dependencies as passed.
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
    public class SetIxradexLVSModeSetting : DatabaseSiteSetting<Boolean>
    {
        /// <summary>
        /// The base class receives false whenever it asks for a default.
        /// </summary>
        protected override Boolean DefaultValue => false;

        public SetIxradexLVSModeSetting(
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
