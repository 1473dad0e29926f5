/*
 * Declares mission sharing operations: reading the share form, updating sharing settings and the
 * main department, sharing to a department, setting a sharing end date, querying share statuses
 * and removing shares.
 */
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Missions
{
    public interface IMissionShareService
    {
        /// <summary>
        /// missionId is nullable, so the form can be requested with null.
        /// </summary>
        Task<MissionShareFormContract> GetShareForm(Guid? missionId);
        Task<OperationResultContract> RemoveExpiredShareConfiguration();
        Task<OperationResultContract> Update(MissionShareFormInputContract shareContract, DateTime? dateModified = null);
        Task<OperationResultContract> ChangeMainDepartment(ChangeDepartmentContract changeContract, DateTime? dateModified = null);
        Task<OperationResultContract> ShareToDepartment(MissionShareToDepartmentContract shareContract);
        Task<OperationResultContract> SetSharingEndDate(Guid missionId);
        Task<List<MissionDepartmentsShareStatusContract>> GetDepartmentShareStatuses(GetShareStatusesContract shareContract);
        Task<MissionPartlySharedContract> GetIsPartlySharedForCurrentUser(Guid missionId);
        Task<OperationResultContract> RemoveDepartmentShares(List<Guid> departmentIds);
        /// <summary>
        /// Returns a plain Task with no result contract, unlike the other mutating methods here.
        /// </summary>
        Task RemoveAllSharesForMission(Guid missionId);
    }
}
