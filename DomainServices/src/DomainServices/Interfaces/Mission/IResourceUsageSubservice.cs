/*
 * Declares checks and updates for adding resources to a mission. Three asynchronous validations
 * each take a batch of input contracts and return their own result type. Synchronous helpers work
 * directly on a Mission entity.
 */
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Mission
{
    public interface IResourceUsageSubservice
    {
        Task<CheckResourceIdUniquenessInMissionResult> CheckResourceIdUniquenessInMission(Guid missionId, IEnumerable<AddResourceInputContract> resources);
        Task<CheckResourceIdUsageInOtherMissionsResult> CheckResourceIdUsageInOtherMissions(Guid missionId, IEnumerable<AddResourceInputContract> resources);
        Task<CheckNameUniquenessResult> CheckNameUniqueness(Guid missionId, IEnumerable<AddResourceInputContract> resources);
        /// <summary>
        /// Synchronous and takes a Mission entity, unlike the Guid-based checks above.
        /// </summary>
        bool IsTrainingOrSimulation(DomainModel.Entitites.Mission mission);
        Task ModifyResourceUsages(Guid missionId, SaveResourceInputContract resource);
        /// <summary>
        /// Returns a List built from the Mission entity and the input batch.
        /// </summary>
        List<AddResourceInputContract> GetResourcesToCreateOrDuplicateToNewOnFlight(DomainModel.Entitites.Mission mission, IEnumerable<AddResourceInputContract> resources);
        Task<bool> CheckCanAddResource(IEnumerable<AddResourceInputContract> resources);
    }
}
