using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Contracts.Synchronization.Resources;

namespace DomainServices.Interfaces.Mission;

/// <summary>
/// Resources deployed in a mission: add, edit, delete, status, position and device lookups.
/// </summary>
public interface IMissionResourceService
{
    Task<AddResourcesResultContract> Add(AddResourcesContract addResourceContract);

    /// <summary>
    /// With resetFmsTimestamps set, the FMS time records are cleared along with the edit.
    /// </summary>
    Task<EditResourceResultContract> Edit(
        Guid missionId,
        EditResourceInputContract data,
        DateTime? dateModified = null,
        bool ignorePermissions = false,
        bool resetFmsTimestamps = false);

    /// <summary>
    /// Resets the timing of a single mission resource.
    /// </summary>
    Task<ResetMissionTimeResourceContract> ResetMissionTime(Guid missionResourceId, DateTime? dateModified = null);

    /// <summary>
    /// forceDelete removes it even when the normal delete would refuse.
    /// </summary>
    Task<OperationResultContract> Delete(Guid missionResourceId, bool forceDelete = false, DateTime? dateModified = null, bool ignorePermissions = false);

    /// <summary>
    /// Returns the tracked mission resource entity rather than a contract.
    /// </summary>
    Task<DomainModel.Entitites.MissionResource> ChangeFMSStatus(ChangeResourcesFMSContract contract, bool ignorePermissions = false);

    /// <summary>
    /// False means the position was not applied.
    /// </summary>
    Task<bool> ChangeGPSPosition(global::Contracts.Mission.Resources.ChangeGPSPositionContract contract);

    Task<global::Contracts.Mission.Resources.ChangeGPSPositionContract> GetGPSPosition(global::Contracts.Mission.Resources.GetGPSPositionContract contract);

    Task<MissionResourceFormContract> GetForm(Guid missionId);

    Task<EditMissionResourceFormContract> GetEditForm(Guid missionId, Guid resourceId);

    /// <summary>
    /// Synchronous, unlike the rest of this interface.
    /// </summary>
    MissionRelatedResourceDto GetById(Guid id, bool isMultiMissionActive);

    /// <summary>
    /// Searches for devices by monitoring ID across:
    /// 1. Resource templates (Resource entities)
    /// 2. Mission resources (among currently existing resources in the mission)
    /// The seach can be excluded for a specific mission resource by its ID.
    /// </summary>
    /// <param name="missionId">Mission ID to search in</param>
    /// <param name="monitoringId">Monitoring ID to search for</param>
    /// <param name="excludeId">Optional mission resource ID to exclude from search</param>
    /// <returns>Device usages grouped by source type</returns>
    Task<ResourceDeviceUsagesContract> GetDeviceUsagesByMonitoringId(Guid missionId, string monitoringId, Guid? excludeId);

    /// <summary>
    /// Checks if an OPTA identifier is already used by another resource in the specified organization.
    /// </summary>
    /// <param name="opta">The OPTA identifier to check</param>
    /// <param name="missionId">ID of the mission (optional)</param>
    /// <param name="excludeResourceId">ID of the resource to exclude from the check (for edit scenarios)</param>
    /// <returns>True if the OPTA is already in use by another resource</returns>
    Task<bool> IsOptaAlreadyUsed(string opta, Guid? missionId, Guid? excludeResourceId);

    /// <summary>
    /// Lists the devices attached to a resource template.
    /// </summary>
    Task<List<ResourceDeviceContract>> GetDevicesByResourceId(Guid resourceId);

    /// <summary>
    /// Same lookup, for a group template.
    /// </summary>
    Task<List<ResourceDeviceContract>> GetDevicesByResourceGroupTemplateId(Guid resourceGroupTemplateId);

    Task<GetResourceSummaryListContract> GetSummary(GetResourceSummarySearchContract searchContract);

    /// <summary>
    /// Current FMS status for the resources matched by the contract.
    /// </summary>
    Task<List<GetResourcesFMSContract>> GetResourcesFMS(GetResourcesFMSSearchContract contract);

    /// <summary>
    /// Creates both the resource template and its mission resource from a sync event.
    /// </summary>
    Task<(DomainModel.Entitites.Resource, DomainModel.Entitites.MissionResource)> AddResourceFromEvent(
        Guid missionId,
        AddMissionResourceSynchronizationContract addMissionResourceSynchronizationContract);

    /// <summary>
    /// Checks whether telematic identifier is already used by another resource.
    /// </summary>
    /// <param name="telemetryId">The telematic identifier to check.</param>
    /// <param name="excludeResourceId">ID of the resource to exclude from the check (for edit scenarios).</param>
    /// <returns>Result indicating if the telematic identifier is already in use.</returns>
    Task<IsTelemetryIdAlreadyUsedResultContract> IsTelemetryIdAlreadyUsed(string telemetryId, Guid? excludeResourceId);

    /// <summary>
    /// Changes the alarm date of a mission resource.
    /// </summary>
    Task<bool> EditAlarmDate(MissionResourceAlarmDateContract missionResourceAlarmDateHistoryContract);

    /// <summary>
    /// FMS status history of one mission resource.
    /// </summary>
    Task<List<ResourceFmsHistoryContract>> GetMissionResourceFMSHistory(Guid missionResourceId);
}
