using DomainServices.Contracts.Common;
using DomainServices.Dto.Mission.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Contracts.Mission.MissionEquipment;
using Dto.Equipment;


namespace Interfaces.Mission
{
    /// <summary>
    /// Adds, edits, reads and removes equipment attached to a mission.
    /// </summary>
    public interface IMissionEquipmentService
    {
        Task<List<MissionRelatedEquipmentDto>> Get(Guid missionId);

        Task<MissionRelatedEquipmentDto> GetById(Guid missionEquipmentId);
        /// <summary>
        /// Returns false when nothing was deleted.
        /// </summary>
        Task<bool> Delete(Guid missionEquipmentId);
        /// <summary>
        /// The mission id is passed separately from the contract.
        /// </summary>
        Task<AddMissionEquipmentResultContract> Add(AddEditMissionEquipmentContract addMissionEquipmentContract,Guid MissionId);

        /// <summary>
        /// Call when mission equipment is added and no resources. This need to be called after mission equipment is attached to resources, because in
        /// this method we will lookup for resources in this equipment.
        /// </summary>
        /// <param name="addMissionEquipmentContract"></param>
        /// <returns></returns>
        Task<AddMissionEquipmentResultContract> AddEquipmentWithResources(AddInitialMissionEquipmentContract addMissionEquipmentContract);
        Task<OperationResultContract> Edit(AddEditMissionEquipmentContract editMissionEquipmentContract, Guid missionEquipmentId);

    }
}
