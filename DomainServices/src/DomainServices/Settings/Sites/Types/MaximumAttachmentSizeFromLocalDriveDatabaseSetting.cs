/*
 * Per-site attachment size limits named for attachments from a local drive, stored as JSON through
 * the base class and cached.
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
    public class MaximumAttachmentSizeFromLocalDriveDatabaseSetting : DatabaseSiteSetting<MaximumAttachmentSizeFromLocalDriveSetting>
    {
        /// <summary>
        /// Naming a category makes each committed save emit a synchronization event with the new
        /// limits, the row's date and the site id.
        /// </summary>
        public override SynchronizationEventCategory? EventCategory => SynchronizationEventCategory.MaximumAttachmentSizeFromLocalDrive;

        /// <summary>
        /// Used when no row exists: 10 for both the message total and the landmark object task
        /// total, in megabytes per the property names.
        /// </summary>
        protected override MaximumAttachmentSizeFromLocalDriveSetting DefaultValue => new MaximumAttachmentSizeFromLocalDriveSetting()
        {
            MessageTotalLimitInMegabytes = 10,
            LandmarkObjectTaskTotalLimitInMegabytes = 10
        };

        public MaximumAttachmentSizeFromLocalDriveDatabaseSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger) : base(siteSettingRepository, dataContextProvider, securityContextProvider, entityPropertiesSetterService, synchronizationEventEmitterService, logger) { }
    }
}
