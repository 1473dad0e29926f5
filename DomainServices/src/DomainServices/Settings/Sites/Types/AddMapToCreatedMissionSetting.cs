/*
 * Stores a site-wide flag in the database through the shared database setting base. The flag
 * defaults to true.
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
    public class AddMapToCreatedMissionSetting : DatabaseSiteSetting<bool>
    {
        /// <summary>
        /// Without this override the value would be false, the default for bool.
        /// </summary>
        protected override bool DefaultValue => true;
        
        /// <summary>
        /// The constructor only forwards its dependencies to the base class.
        /// </summary>
        public AddMapToCreatedMissionSetting(IRepository<SiteSetting> siteSettingRepository, IDataContextProvider<DataEntitiesContext> dataContextProvider, ISecurityContextProvider securityContextProvider, IEntityPropertiesSetterService entityPropertiesSetterService, ISynchronizationEventEmitterService synchronizationEventEmitterService, ILogger logger)
            : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger)
        {
        }
    }
}
