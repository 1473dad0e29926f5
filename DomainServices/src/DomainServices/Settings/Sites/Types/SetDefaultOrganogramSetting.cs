/*
 * Defines a boolean site setting over DatabaseSiteSetting with a false default. The constructor
 * adds nothing and forwards every dependency to the base class.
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
	public class SetDefaultOrganogramSetting : DatabaseSiteSetting<Boolean>
	{
		/// <summary>
		/// False is what the base class gets whenever it asks for a default.
		/// </summary>
		protected override Boolean DefaultValue => false;

		public SetDefaultOrganogramSetting(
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
