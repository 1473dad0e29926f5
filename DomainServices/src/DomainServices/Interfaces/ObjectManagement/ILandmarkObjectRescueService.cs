/*
 * Contract for a landmark object's rescue data: Get returns a form contract, while add and update
 * share one add/edit contract and each accepts optional synchronization parameters that default to
 * null.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement.Rescue;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.ObjectManagement;

namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectRescueService
{
    Task<LandmarkObjectRescueFormContract> Get(Guid id);
    Task<AddOperationResultContract> Add(LandmarkObjectRescueAddEditContract landmarkObjectAddEditContract, SynchronizedEntityCreationParams syncedEntityParams = null);
    Task<OperationResultContract> Update(LandmarkObjectRescueAddEditContract landmarkObjectAddEditContract, SynchronizedEntityModificationParams syncedEntityParams = null);
}
