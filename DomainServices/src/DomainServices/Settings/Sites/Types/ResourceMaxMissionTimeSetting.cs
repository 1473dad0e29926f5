/*
 * Defines an integer site setting on top of DatabaseSiteSetting whose default is 480. All
 * persistence is left to the base class, which receives the six constructor dependencies
 * unchanged.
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
	public class ResourceMaxMissionTimeSetting : DatabaseSiteSetting<Int32>
	{
		/// <summary>
		/// Supplied whenever the base class asks for a default; the number carries no unit in this
		/// code.
		/// </summary>
		protected override Int32 DefaultValue => 480;

		public ResourceMaxMissionTimeSetting(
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
