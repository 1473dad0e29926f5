/*
 * Contract for a landmark object's preventive FP data, added or updated with one contract type and
 * loaded by landmark object id; add and update accept optional synchronization parameters.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement.PreventiveFP;
using DomainServices.Contracts.Synchronization.Common;

namespace DomainServices.Interfaces.ObjectManagement;

public interface ILandmarkObjectPreventiveFPService
{
    Task<AddOperationResultContract> Add(LandmarkObjectPreventiveFPContract contract, SynchronizedEntityCreationParams syncedEntityParams = null);
    
    Task<OperationResultContract> Update(LandmarkObjectPreventiveFPContract contract, SynchronizedEntityModificationParams syncedEntityParams = null);

    Task<LandmarkObjectPreventiveFPContract> GetByLandmarkObjectId(Guid landmarkObjectId);
}
