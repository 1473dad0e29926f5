using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using Contracts.Mission.Resources;
using Contracts.Missions;
using Contracts.Resources;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.Resources;

/// <summary>
/// Contract for resources, combining import, export, uniqueness, add, edit and synchronized
/// administration; adding and editing share one contract.
/// </summary>
public interface IResourceService :
    IImportableEntityService<AddEditResourceContract>,
    IUniqueEntityService,
    IAddableEntityService<AddEditResourceContract>,
    IEditableEntityService<AddEditResourceContract>,
    ISynchronizedAdministrativeEntityService<AddEditResourceContract, AddEditResourceContract, ListIdsContract>,
    IExportableEntityService<ResourceImportContract>
{
    /// <summary>
    /// A take of -1 is the default and, going by the signature alone, stands for no page limit; an
    /// empty search text is the default as well.
    /// </summary>
    Task<List<GetResourceContract>> GetAll(int skip = 0, int take = -1, string searchText = "");
    /// <summary>
    /// Called with no entity for an empty add form; an entity may be passed to base the form on it.
    /// </summary>
    Task<GetResourceFormContract> GetForm(Resource? entity = null);

    Task<GetResourceFormContract> GetEditForm(Guid id);
    /// <summary>
    /// Pass the id of the resource being edited as the exclusion so that its own external id is not
    /// counted as a duplicate.
    /// </summary>
    Task<bool> GetExternalIdExists(string externalId, Guid? excludeResourceId);

    /// <summary>
    /// Counts resources with given name (case insensitive) and service type except one resource with given id.
    /// </summary>
    /// <param name="resourceName">Resource name to search for.</param>
    /// <param name="serviceType">Services the search resources belongs to.</param>
    /// <param name="excludeResourceId">Resource id to exclude from the search.</param>
    Task<int> CountResourcesWithNameAndServiceType(string resourceName, ResourceServicesEnum serviceType, Guid? excludeResourceId);

    /// <summary>
    /// (Old version which returns all resources) Determines if given TelemetryId is already used by some resource.
    /// </summary>
    /// <remarks>
    /// Matching is determined by remembering additional prefixes and suffixes that are used together with the TelemetryId. <br/>
    /// However for backward compatibility if the TelemetryId don't contain any additional or the prefixes/suffixes set doesn't contains any prefixes/suffixes
    /// the validation is done on exactly same TelemetryId and not by simple substring matching (eg. ID "1_2_3" is not equal to "2").
    /// </remarks>
    /// <param name="telemetryId">TelemetryId to match with existing resources.</param>
    /// <param name="excludeResourceId">Resource id that should be excluded from the search. (used to when editing a resource)</param>
    Task<IsTelemetryIdAlreadyUsedResultContract> IsTelemetryIdAlreadyUsed(string telemetryId, Guid? excludeResourceId);

    /// <summary>
    /// Returns null when no resource uses the device with the given monitoring id.
    /// </summary>
    Task<ResourceUsingDeviceContract?> GetResourceUsingDeviceByMonitorigId(string monitoringId);

    /// <summary>
    /// Both the mission and the excluded resource are optional, so the check can run with no
    /// mission or with no resource being edited.
    /// </summary>
    Task<bool> IsOptaAlreadyUsed(string opta, Guid? missionId, Guid? excludeResourceId);

    /// <summary>
    /// Passing sync parameters marks the edit as arriving through synchronization; left null, it is
    /// a local edit.
    /// </summary>
    Task<OperationResultContract> EditResourceFromAPILogic(EditResourceFromAPILogicContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null);

    /// <summary>
    /// Bulk add whose result reports how the import went rather than a single operation result.
    /// </summary>
    Task<ImportCxdfFileResultContract> AddRange(List<AddEditResourceContract> listToAdd);

    Task<List<MissionResourceContract>> ResourcesForResourceView(GetResourcesForResourceViewContract contract);
    Task<List<ResourceStationViewContract>> GetResourcesForStationView(GetResourcesForResourceViewContract service);
    Task<List<ResourceStationCockpitContract>> GetResourcesForStationCockpit(GetResourcesForResourceViewContract service);

    /// <summary>
    /// Add-or-update entry point for callers outside the administration forms.
    /// </summary>
    Task<OperationResultContract> AddUpdateFromAPILogic(AddEditResourceContract contract);
    Task<GetResourceMarkerContract> GetSingleResourceForStationCockpit(Guid id);
    /// <summary>
    /// Returns null when no matching resource is found for the station view.
    /// </summary>
    Task<MissionResourceContract?> GetSingleResourceForStationView(Guid id);
    /// <summary>
    /// The flag tells whether the id refers to a mission resource; returns null when nothing
    /// matches.
    /// </summary>
    Task<StationCockpitResourceContract?> GetStationCockpitResource(Guid resourceId, bool isMissionResource);
}
