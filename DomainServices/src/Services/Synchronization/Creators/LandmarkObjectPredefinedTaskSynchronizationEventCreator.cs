/*
 * Configures the generic administrative creator for LandmarkObjectManagerTaskNoteHint entities,
 * mapped to FormPredefinedTaskInputContract. The events it produces are categorised as
 * LandmarkObjectPredefinedTask with the LandmarkObjectPredefinedTask_Edit type and the Autonome
 * creation order. It is also exposed through
 * ILandmarkObjectPredefinedTaskSynchronizationEventCreator.
 */
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;
using DomainServices.Interfaces.Synchronization.Creators;
using Interfaces.Synchronization.Creators;
using DomainServices.Services.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;

namespace Services.Synchronization.Creators
{
    public class LandmarkObjectPredefinedTaskSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<LandmarkObjectManagerTaskNoteHint, FormPredefinedTaskInputContract>, ILandmarkObjectPredefinedTaskSynchronizationEventCreator
    {
        /// <summary>
        /// The entity type differs from the category name, so changing either one means keeping the
        /// repository type and the category argument matched by hand.
        /// </summary>
        public LandmarkObjectPredefinedTaskSynchronizationEventCreator(IRepository<LandmarkObjectManagerTaskNoteHint> repository) : base(repository, SynchronizationCreatorOrderEnum.Autonome, SynchronizationEventCategory.LandmarkObjectPredefinedTask, SynchronizationEventType.LandmarkObjectPredefinedTask_Edit)
        {
        }
    }
}
