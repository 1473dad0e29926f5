/*
 * Configures synchronization of landmark object types. The constructor passes the landmark object
 * type repository, the landmark slot in the creator ordering, the event category and the create
 * event type to the generic base class. That base class builds every event, since this class adds
 * no members of its own.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators
{
    internal class LandmarkObjectTypeSynchronizationEventCreator : SkipInitialSynchronizationEntityGenericSynchronizationEventCreator<LandmarkObjectType, LandmarkObjectTypeFormInputContract>, ILandmarkObjectTypeSynchronizationEventCreator
    {
        public LandmarkObjectTypeSynchronizationEventCreator(IRepository<LandmarkObjectType> repository)
            : base(repository, SynchronizationCreatorOrderEnum.Administration_LandmarkObjectType, SynchronizationEventCategory.LandmarkObjectType, SynchronizationEventType.LandmarkObjectType_Create)
        {
        }
    }
}
