/*
 * Defines a boolean site setting with a false default, built on DatabaseSiteSetting. All storage
 * logic sits in the base class, and the constructor only forwards its dependencies.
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
	public class ShowOnlyOwnDepartmentUnitsSetting : DatabaseSiteSetting<Boolean>
	{
		/// <summary>
		/// Off by default; the base class decides when the default is used.
		/// </summary>
		protected override Boolean DefaultValue => false;

		public ShowOnlyOwnDepartmentUnitsSetting(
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
