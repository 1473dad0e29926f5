/*
 * Contract for a landmark object's fire department data; one LandmarkObjectFireDepartmentContract
 * type serves reading, adding and editing, add and edit accept optional synchronization
 * parameters, and delete takes an optional date.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Synchronization.Common;

namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectFireDepartmentService
{
    Task<LandmarkObjectFireDepartmentContract> Get(Guid landmarkObjectId);
    Task<AddOperationResultContract> Add(LandmarkObjectFireDepartmentContract contract, SynchronizedEntityCreationParams syncedEntityParams = null);
    Task<OperationResultContract> Edit(LandmarkObjectFireDepartmentContract contract, SynchronizedEntityModificationParams syncedEntityParams = null);
    Task<OperationResultContract> Delete(Guid id, DateTime? deleteDate = null);
}
