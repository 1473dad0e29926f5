/*
 * Declares operations on ELS missions: taking one or many over, linking one to a regular mission,
 * deleting, checking takeover status, marking takeover and declining.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Missions;

namespace DomainServices.Interfaces.Missions
{
    public interface IElsMissionService
    {
        /// <summary>
        /// elsMissionType, newMissionId and dateModified are all optional and default to null.
        /// </summary>
        Task<AddOperationResultContract> Takeover(Guid elsMissionId, ElsMissionTypeEnum? elsMissionType = null, Guid? newMissionId = null, DateTime? dateModified = null);
        Task<AddOperationResultContract> TakeoverMany(ElsTakeoverInputContract contract, Guid? newMissionId = null, DateTime? dateModified = null);
        Task<OperationResultContract> AddElsMissionToRegularCreatedByTakeOver(Guid regularMissionId, Guid elsMissionId);
        Task<OperationResultContract> DeleteMany(ListIdsContract idsContract);
        Task<bool> CheckIfMissionIsTakeovered(Guid missionId);
        /// <summary>
        /// Takes a list of Mission entities rather than ids, together with the target mission id
        /// and the main ELS mission id.
        /// </summary>
        Task SetIsTakenoverForElsMissions(List<DomainModel.Entitites.Mission> elsMissions, Guid missionId, Guid mainElsMissionId, DateTime? dateModified = null);
        Task<OperationResultContract> DeclineEls(ElsMissionRejectContract rejectContract);
    }
}
