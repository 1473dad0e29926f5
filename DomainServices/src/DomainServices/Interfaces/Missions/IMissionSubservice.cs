/*
 * Declares lower-level mission steps for creating, adding and editing missions, district lookups
 * by id or name, department permission checks and open-date updates.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Missions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Mission;
using DomainServices.Dto.Synchronization.Mission;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Missions;

using Mission = DomainModel.Entitites.Mission;

public interface IMissionSubservice
{
    /// <summary>
    /// CreateMission starts from an AddEditMissionDto, while AddNewMission starts from a Mission
    /// entity. Both return MissionInfoDto and take an optional synchronization contract that
    /// defaults to null.
    /// </summary>
    Task<MissionInfoDto> CreateMission(AddEditMissionDto dto, Guid? departmentStationId, AddSingleMissionSynchronizationContract addMissionSynchronizationContract = null);

    Task<MissionInfoDto> AddNewMission(Mission mission, AddMissionSynchronizationContract addMissionSynchronizationContract = null);

    Task AddIntialSyncMission(Mission mission);

    /// <summary>
    /// usedByRestApi defaults to false.
    /// </summary>
    Task<OperationResultContract> EditMission(AddEditMissionDto dto, Guid? departmentStationId = null, bool usedByRestApi = false);

    Task<string> GetDistrictById(Guid? districtId);

    Task<Guid?> GetDistrictForMission(string districtName);

    Task CopyCommandAndDispatchIfNecessary(Guid missionId);

    Task<bool> CheckDepartmentPermissions(MissionTypeEnum missionType, Guid? departmentstationId);

    Task UpdateOpenDate(Guid missionId);
}
