/*
 * Map object visibility options with explicit values 1 to 37 and 41 to 46; 38 to 40 are
 * unassigned.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum ObjectVisibilityOptionEnum
{
    AreasShapes = 1,
    DrawingsArrows = 2,
    Highlight = 3,
    Text = 4,
    Pictures = 5,
    Symbols = 6,
    MessagesAndTasks = 7,
    Organogram = 8,
    Missions = 9,
    MissionStandard = 10,
    MissionTraining = 11,
    MissionSpecialOperation = 12,
    MissionFire = 13,
    MissionTechnical = 14,
    MissionHazmat = 15,
    MissionEMS = 16,
    MissionOther = 17,
    MissionSimulation = 18,

    /// <summary>
    /// The ELS block repeats the mission block ten values higher: Missions 9 becomes ELSMissions
    /// 19, and MissionFire 13 becomes ELSMissionFire 23.
    /// </summary>
    ELSMissions = 19,
    ELSMissionStandard = 20,
    ELSMissionTraining = 21,
    ELSMissionSpecialOperation = 22,
    ELSMissionFire = 23,
    ELSMissionTechnical = 24,
    ELSMissionHazmat = 25,
    ELSMissionEMS = 26,
    ELSMissionOther = 27,
    ELSMissionSimulation = 28,

    /// <summary>
    /// ResourceManagement 29 heads the resource entries 30 to 36, which split into Staging and
    /// Mission groups, each with All and NoArea variants.
    /// </summary>
    ResourceManagement = 29,
    ResourceManagementAvailable = 30,
    ResourceManagementStagingAll = 31,
    ResourceManagementStagingNoArea = 32,
    ResourceManagementStaging = 33,
    ResourceManagementMissionAll = 34,
    ResourceManagementMissionNoArea = 35,
    ResourceManagementMission = 36,
    Victims = 37,
    LandmarkObjects = 41,
    LandmarkObjectType = 42,
    LandmarkObjectOperating = 43,
    LandmarkObjectPlanned = 44,
    LandmarkObjectConstruction = 45,
    Departments = 46
}
