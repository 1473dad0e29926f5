/*
 * Defines a boolean site setting over DatabaseSiteSetting that defaults to true, unlike the other
 * boolean site settings in this set. Its constructor forwards all six dependencies to the base.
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
	public class SendOrganogramResourceMessagesViaEmailSetting : DatabaseSiteSetting<Boolean>
	{
		/// <summary>
		/// Any caller that receives the default sees this option switched on.
		/// </summary>
		protected override Boolean DefaultValue => true;

		public SendOrganogramResourceMessagesViaEmailSetting(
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
