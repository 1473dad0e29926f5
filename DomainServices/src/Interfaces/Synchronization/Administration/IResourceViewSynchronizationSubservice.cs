using Contracts.Administration.Resources.ResourceView;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace Interfaces.Synchronization.Administration;

public interface IResourceViewSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<ResourceView, AddEditResourceViewFormInputContract, AddEditResourceViewFormInputContract, ListIdsContract>
{
}
