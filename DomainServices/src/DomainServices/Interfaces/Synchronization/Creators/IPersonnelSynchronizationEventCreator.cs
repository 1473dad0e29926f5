using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources.Personnel;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IPersonnelSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<Personnel, PersonnelFormInputContract>
{
}
