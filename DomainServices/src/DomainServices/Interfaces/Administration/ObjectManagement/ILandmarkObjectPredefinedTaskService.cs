/*
 * Declares the service for predefined tasks of landmark objects: synchronized add and edit through
 * one form input contract, plus a list of all tasks. It has no uniqueness or export contract.
 */
using DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.ObjectManagement;

public interface ILandmarkObjectPredefinedTaskService : ISynchronizedAdministrativeEntityService<FormPredefinedTaskInputContract, FormPredefinedTaskInputContract, ListIdsContract>,
IAddableEntityService<FormPredefinedTaskInputContract>,
IEditableEntityService<FormPredefinedTaskInputContract>
{
    Task<List<GetPredefinedTaskContract>> GetAll();
}
