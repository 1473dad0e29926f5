/*
 * Configures the generic administrative creator for LandmarkObjectDocumentType entities, mapped to
 * LandmarkObjectDocumentTypeFormInputContract. It uses the Autonome creation order, the
 * LandmarkObjectDocumentType category and the LandmarkObjectDocumentType_Edit event type. It is
 * also exposed through ILandmarkObjectDocumentTypeSynchronizationEventCreator, and all behaviour
 * comes from the base class.
 */
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.ObjectManagement.DocumentType;
using DomainServices.Interfaces.Synchronization.Creators;
using Interfaces.Synchronization.Creators;
using DomainServices.Services.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;

namespace Services.Synchronization.Creators
{
    public class LandmarkObjectDocumentTypeSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<LandmarkObjectDocumentType, LandmarkObjectDocumentTypeFormInputContract>, ILandmarkObjectDocumentTypeSynchronizationEventCreator
    {
        public LandmarkObjectDocumentTypeSynchronizationEventCreator(IRepository<LandmarkObjectDocumentType> repository) : base(repository, SynchronizationCreatorOrderEnum.Autonome, SynchronizationEventCategory.LandmarkObjectDocumentType, SynchronizationEventType.LandmarkObjectDocumentType_Edit)
        {
        }
    }
}
