/*
 * Contract for deriving, from one MissionResourceActivityDto, a mission resource's fatigue and
 * regeneration statuses and deadlines, an optional health status and the maximum mission time in
 * minutes.
 */
using Common.Enums;
using EntityEnums = Common.Enums.EntityEnums;
using DomainServices.Dto.Mission.Resources;
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Resources;

public interface IMissionResourceActivityCalculator
{
    MissionResourceActivityStatusDto CalculateRegenerationStatus(MissionResourceActivityDto missionResourceActivity);
    MissionResourceActivityStatusDto CalculateFatigueStatus(MissionResourceActivityDto missionResourceActivity);
    /// <summary>
    /// The health status is nullable, so callers must handle a result with no value.
    /// </summary>
    EntityEnums.ResourceHealthStatusEnum? CalculateResourceHealthStatus(MissionResourceActivityDto missionResourceActivity);
    DateTime CalculateFatigueDeadline(MissionResourceActivityDto missionResourceActivity);
    DateTime CalculateRegenerationDeadline(MissionResourceActivityDto missionResourceActivity);
    /// <summary>
    /// The maximum mission time is returned as a double in minutes, not as a TimeSpan.
    /// </summary>
    double GetMaxMissionTimeInMinutes(MissionResourceActivityDto missionResourceActivity);
}
