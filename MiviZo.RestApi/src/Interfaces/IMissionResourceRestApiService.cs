/*
 * Extends the mission-scoped base service for mission resources with a cross-mission lookup, an
 * add-or-update from a logic contract, and an FMS listing for one mission.
 */
using MiviZo.RestApi.Contracts.MissionResource;
using MiviZo.RestApi.Contracts.Resource;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IMissionResourceRestApiService : IBaseMissionRestApiService<MissionResourceRestApiContract>
{
    /// <summary>
    /// The minimum start date is nullable, so callers may omit it.
    /// </summary>
    Task<List<MissionResourceRestApiContract>> GetResourcesInActiveMissions(DateTime? missionStartDateMin, string resourceExternalID, string resourceTelemetryId);
    Task<AddOperationResultContract> AddUpdateFromAPILogic(LogicMissionResourceRestApiContract contract, Guid missionId);
    Task<List<MissionResourceFMSRestApiContract>> GetResourcesFMS(Guid missionId);
}
