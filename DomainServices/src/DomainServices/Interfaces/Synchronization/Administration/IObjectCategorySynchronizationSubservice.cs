using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ObjectManagement;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface IObjectCategorySynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<LandmarkObjectCategory, ObjectCategoryContract, ObjectCategoryContract, ListIdsContract>
{
}
