/*
 * Plugs mission priorities into the generic administrative-entity event creator by passing it the
 * repository, a creator order value, the event category and the create event type. The class adds
 * no members, so all event building comes from the base class.
 */
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators
{
    internal class MissionPrioritySynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<MissionPriority, MissionPriorityFormInputContract>, IMissionPrioritySynchronizationEventCreator
    {
        /// <summary>
        /// The final null argument goes to the base constructor unchanged.
        /// </summary>
        public MissionPrioritySynchronizationEventCreator(IRepository<MissionPriority> repository) 
            : base(repository, SynchronizationCreatorOrderEnum.Administration_MissionPriority, global::Common.Enums.EntityEnums.SynchronizationEventCategory.MissionPriority,
                global::Common.Enums.EntityEnums.SynchronizationEventType.MissionPriority_Create, null) { }
    }
}
