/*
 * Defines the synchronization event creator for LandmarkObjectCategory entities by configuring the
 * generic administrative creator. It maps the entity to ObjectCategoryContract and supplies the
 * Administration_LandmarkObjectCategory creation order, the LandmarkObjectCategory category and
 * the LandmarkObjectCategory_Edit event type. It adds no logic of its own.
 */
using DomainModel.Enums;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Services.Synchronization.Creators;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Common.Enums.EntityEnums;

namespace Services.Synchronization.Creators
{
    public class LandmarkObjectCategorySynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<LandmarkObjectCategory, ObjectCategoryContract>

    {
        public LandmarkObjectCategorySynchronizationEventCreator(IRepository<LandmarkObjectCategory> repository) : base(repository, SynchronizationCreatorOrderEnum.Administration_LandmarkObjectCategory, SynchronizationEventCategory.LandmarkObjectCategory, SynchronizationEventType.LandmarkObjectCategory_Edit)
        {
        }
    }
}
