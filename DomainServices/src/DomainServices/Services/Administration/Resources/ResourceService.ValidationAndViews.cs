/*
 * Validates resource add and edit contracts and builds the read models for export and for the
 * resource, station and cockpit views. Validate first checks that the chosen resource type belongs
 * to the contract's service type, then ValidateUniqueFields rejects an external id or telemetry id
 * already in use; each failure is thrown as a ValidationErrorException carrying a translation key
 * and its placeholder values. The view methods read the current user session, resolve the visible
 * department ids, and combine expression predicates from GetResourcePredicate and
 * GetMissionResourcePredicate into repository queries. Cockpit data is loaded through the
 * telemetry data service inside a shared data context scope.
 */
namespace DomainServices.Services.Administration.Resources;

using System.Linq.Expressions;
using global::Common;
using global::Common.Enums.EntityEnums;
using global::Common.Exceptions;
using global::Contracts.Mission.Resources;
using global::Contracts.Resources;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.MapObjects;
using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Framework.DataAccess;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

public partial class ResourceService : IResourceService
{
    /// <summary>
    /// Only the first broken rule is reported, because each check throws. The resource type check
    /// runs before the unique field checks, so a type mismatch hides a duplicate id.
    /// </summary>
    private async Task Validate(AddEditResourceContract contract)
    {
        // With no resource type chosen, the service type check is skipped and only the unique
        // fields are checked.
        if (contract.ResourceTypeId != null)
        {
            var resourceType = await resourceTypeRepository.GetSingleByIdAsync(contract.ResourceTypeId.Value);
            // For example, a contract for one service type that points at a resource type of
            // another service type fails here. The message gets both service types localized and
            // the type's own name.
            if (resourceType.ServiceType != contract.ServiceType)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(AddEditResourceContract.ResourceTypeId),
                    ClientMessage = new TranslatedClientMessage("Resource_ResourceTypeServiceTypeNotMatch",
                    new Dictionary<string, string>
                    {
                        { "ServiceType", localizationProvider.GetLocalizedValue(contract.ServiceType.GetTranslationKey()) },
                        { "ResourceType", resourceType.Type },
                        { "ResourceTypeServiceType", localizationProvider.GetLocalizedValue(resourceType.ServiceType.GetTranslationKey()) },
                    }),
                });
            }
        }

        // Reached only when the resource type check passed or was skipped.
        await this.ValidateUniqueFields(contract);
    }

    /// <summary>
    /// Validates that unique fields are not alredy being used.
    /// </summary>
    private async Task ValidateUniqueFields(AddEditResourceContract editContract)
    {
        // The && short-circuits, so a null or empty external id never triggers the lookup. The
        // contract's own id is passed along with the value.
        var externalIdNotEmptyAndAlreadyUsed = !string.IsNullOrEmpty(editContract.ExternalId)
            && await this.GetExternalIdExists(editContract.ExternalId, editContract.Id);

        if (externalIdNotEmptyAndAlreadyUsed)
        {
            throw new ValidationErrorException(new ValidationError
            {
                MemberName = nameof(AddEditResourceContract.ExternalId),
                ClientMessage = new TranslatedClientMessage("Resource_ExternalIdAlreadyExists", new Dictionary<string, string> { { nameof(AddEditResourceContract.ExternalId), editContract.ExternalId }, }),
            });
        }

        // Unlike the external id, the telemetry id is always passed to the check, even when null
        // or empty.
        var telemetryIdCheckResult = await this.IsTelemetryIdAlreadyUsed(editContract.TelemetryId, editContract.Id);
        if (telemetryIdCheckResult.IsTelemetryIdAlreadyUsed)
        {
            // The null-forgiving operators rely on ResourceWithSameTelemetryId being set whenever
            // IsTelemetryIdAlreadyUsed is true. The conflicting resource's name and localized
            // service type go into the message.
            throw new ValidationErrorException(new ValidationError
            {
                MemberName = nameof(AddEditResourceContract.TelemetryId),
                ClientMessage = new TranslatedClientMessage(
                    "Resource_TelemetryIdAlreadyExists",
                    new Dictionary<string, string>()
                    {
                        { "Name", telemetryIdCheckResult.ResourceWithSameTelemetryId!.Name },
                        { "ServiceType", this.localizationProvider.GetLocalizedValue(telemetryIdCheckResult.ResourceWithSameTelemetryId!.ServiceType.Name) },
                        { "TelemetryId", editContract.TelemetryId! },
                    }),
                });
        }
    }

    /// <inheritdoc/>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // ExternalId is the only field reported. Adding an expression to this list adds one more
        // value per resource, in list order.
        return await GetUniqueValueFields(new List<Expression<Func<Resource, string>>>
        {
            resource => resource.ExternalId,
        });
    }

    /// <summary>
    /// Reads the given string fields of every resource as its unique values, keyed by the resource
    /// id and its external id.
    /// </summary>
    private async Task<IList<UniqueValueContract>> GetUniqueValueFields(List<Expression<Func<Resource, string>>> fields)
    {
        // The expressions are compiled into delegates once and applied in memory to the loaded
        // entities, so they are not translated into the database query.
        var getters = fields.Select(field => field.Compile()).ToList();
        var resources = await CreateGetAllQuery().AsNoTracking().ToListAsync();

        // Each resource yields one contract whose value list follows the order of the fields. With
        // two field expressions, every contract holds two values, the first from the first
        // expression.
        return resources
            .Select(resource => new UniqueValueContract(resource.Id, resource.ExternalId, getters.Select(getter => getter(resource)).ToList()))
            .ToList();
    }

    /// <inheritdoc/>
    public async Task<IList<ResourceImportContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        // Export covers every undeleted resource except single-mission ones. The includes load the
        // related data the import contract is built from. When entityIds holds ids, only those
        // resources are exported.
        return await CreateGetAllQuery()
            .Include(x => x.ResourceDevices)

            .Include(x => x.ResourceSpecialEquipment)
            .ThenInclude(x => x.SpecialEquipment)

            .Include(x => x.ResourceType)

            .Include(x => x.RadioChannel)
            .Include(x => x.Department)
            .Include(x => x.Symbol)
            .Include(x => x.District)
            .Include(x => x.StreamInformation)
            .ThenInclude(x => x.Urls)

            .Where(x => x.DeleteDate == null
                        && !x.IsSingleMissionResource
                        && (entityIds == null || !entityIds.Any() || entityIds.Contains(x.Id)))
            .Select(s => new ResourceImportContract(s))
            .ToListAsync();
    }

    /// <summary>
    /// Loads resources for resource view.
    /// </summary>
    public async Task<List<MissionResourceContract>> ResourcesForResourceView(GetResourcesForResourceViewContract contract)
    {
        // The department ids cover the session's current department and its children. An empty
        // list means no department restriction, as handled in GetResourcePredicate.
        UserSessionContract userSessionContract = await this.userSessionManager.GetCurrentUserSession();
        var departments = await this.usersDepartmentsSubservice.GetIdOfCurrentDepartmentWithItsChildren(userSessionContract);

        Expression<Func<MissionResource, bool>> missionResourcePredicate = this.GetMissionResourcePredicate(contract, departments, true);
        Expression<Func<Resource, bool>> resourcePredicate = this.GetResourcePredicate(contract, departments);

        // Both predicates keep only rows whose FMS status is among the statuses selected in the
        // view contract.
        missionResourcePredicate = missionResourcePredicate.And(r => contract.ResourceViewContract.FMSStatuses.Contains(r.InMissionFMSStatusEnum!.Value));
        resourcePredicate = resourcePredicate.And(r => contract.ResourceViewContract.FMSStatuses.Contains(r.FMSStatusEnum!.Value));

        // The search matches when the text occurs as a substring of any listed field.
        if (!string.IsNullOrEmpty(contract.SearchText))
        {
            Expression<Func<MissionResource, bool>> missionResourceSearchPredicate = r => r.Name!.Contains(contract.SearchText)
                                                                                 || r.RadioCall!.Contains(contract.SearchText);

            Expression<Func<Resource, bool>> resourceSearchPredicate = r => r.Name!.Contains(contract.SearchText)
                                                                             || r.Abbreviation!.Contains(contract.SearchText)
                                                                             || r.Abbreviation!.Contains(contract.SearchText)
                                                                             || r.RadioCall!.Contains(contract.SearchText)
                                                                             || r.LicensePlate!.Contains(contract.SearchText)
                                                                             || r.ExternalId!.Contains(contract.SearchText);

            missionResourcePredicate = missionResourcePredicate.And(missionResourceSearchPredicate);
            resourcePredicate = resourcePredicate.And(resourceSearchPredicate);
        }

        List<MissionResourceContract> missionresources = new List<MissionResourceContract>();

        List<Guid> ResourcIdList = missionresources.Select(r => r.ResourceId).ToList();

        // Single-mission resources are left out, as are resources whose id is in ResourcIdList.
        resourcePredicate = resourcePredicate.And(r => r.IsSingleMissionResource != true && !ResourcIdList.Contains(r.Id));

        // Every resource passing the combined predicate is mapped into a MissionResourceContract
        // and appended to the result list.
        missionresources.AddRange(await this.resourceRepository.GetMany(resourcePredicate).Select(r => new MissionResourceContract(r)).ToListAsync());

        return missionresources;
    }

    /// <summary>
    /// Mission resource counterpart of GetResourcePredicate: soft-deleted mission resources are left
    /// out, the service filter applies to the resource behind each row, and with
    /// onlyActiveMissions the rows of locked or deleted missions are left out as well.
    /// </summary>
    public Expression<Func<MissionResource, bool>> GetMissionResourcePredicate(GetResourcesForResourceViewContract contract, List<Guid> departmentIds, bool onlyActiveMissions)
    {
        Expression<Func<MissionResource, bool>> missionResourcePredicate = r => r.DeleteDate == null;

        if (onlyActiveMissions)
        {
            // A mission resource is kept only while its mission is neither locked nor
            // soft-deleted.
            missionResourcePredicate = missionResourcePredicate.And(r => !r.Mission.IsLocked && r.Mission.DeleteDate == null);
        }

        if (contract.Service != ResourceServicesEnum.All)
        {
            missionResourcePredicate = missionResourcePredicate.And(r => r.Resource.ServiceType == contract.Service);
        }

        if (departmentIds.Any())
        {
            // The HasValue test drops resources without a department. The ?? Guid.Empty only gives
            // Contains a non-nullable value.
            missionResourcePredicate = missionResourcePredicate.And(r => r.Resource.DepartmentId.HasValue && departmentIds.Contains(r.Resource.DepartmentId ?? Guid.Empty));
        }

        return missionResourcePredicate;
    }

    /// <summary>
    /// Builds the resource filter shared by the resource and station views. It keeps undeleted
    /// resources, optionally of one service type, limited by department visibility and, when search
    /// text is given, by a substring match. The result is an expression, so callers can extend it
    /// before the query runs.
    /// </summary>
    public Expression<Func<Resource, bool>> GetResourcePredicate(GetResourcesForResourceViewContract contract, List<Guid> departmentIds)
    {
        Expression<Func<Resource, bool>> resourcePredicate = (r) => r.DeleteDate == null;

        if (contract.Service != ResourceServicesEnum.All)
        {
            resourcePredicate = resourcePredicate.And(r => r.ServiceType == contract.Service);
        }

        if (departmentIds.Any())
        {
            // With multi-mission active, a resource's MultiMissionDepartmentId takes precedence
            // over its DepartmentId when set. Example: a resource with department A and
            // multi-mission department B, visible departments [A], is excluded here but included
            // when multi-mission is off.
            if (contract.IsMultiMissionActive)
            {
                resourcePredicate = resourcePredicate.And(r => (r.MultiMissionDepartmentId.HasValue && departmentIds.Contains(r.MultiMissionDepartmentId ?? Guid.Empty)) || (!r.MultiMissionDepartmentId.HasValue && departmentIds.Contains(r.DepartmentId ?? Guid.Empty)));
            }
            else
            {
                resourcePredicate = resourcePredicate.And(r => r.DepartmentId.HasValue && departmentIds.Contains(r.DepartmentId ?? Guid.Empty));
            }
        }
        else
        {
            // With no visible departments, own resources always pass. Resources without a
            // department pass only when FilterOwnResources is false.
            resourcePredicate = resourcePredicate.And(r => r.IsOwnResource || (!r.DepartmentId.HasValue && !contract.FilterOwnResources));
        }

        if (!string.IsNullOrEmpty(contract.SearchText))
        {
            // Substring match on name, abbreviation, radio call, license plate or external id. A
            // single hit on any of them keeps the resource.
            resourcePredicate = resourcePredicate.And(r => r.Name!.Contains(contract.SearchText)
                                                             || r.Abbreviation!.Contains(contract.SearchText)
                                                             || r.Abbreviation!.Contains(contract.SearchText)
                                                             || r.RadioCall!.Contains(contract.SearchText)
                                                             || r.LicensePlate!.Contains(contract.SearchText)
                                                             || r.ExternalId!.Contains(contract.SearchText));
        }

        return resourcePredicate;
    }

    /// <summary>
    /// Loads resources for station view.
    /// </summary>
    public async Task<List<ResourceStationViewContract>> GetResourcesForStationView(GetResourcesForResourceViewContract contract)
    {
        UserSessionContract userSessionContract = await this.userSessionManager.GetCurrentUserSession();
        var departments = await this.usersDepartmentsSubservice.GetIdOfCurrentDepartmentWithItsChildren(userSessionContract);

        List<ResourceStationViewContract> missionResources = new();

        // The station view uses only the resource predicate. Unlike the resource view, it adds no
        // FMS status filter.
        Expression<Func<Resource, bool>> resourcePredicate = this.GetResourcePredicate(contract, departments);

        // Resources are grouped by station, with a null station mapped to an empty string so that
        // all resources without a station share one group.
        var resources = await this.resourceRepository.GetMany(resourcePredicate)
        .GroupBy(r => r.Station ?? "")
        .Select(g => new ResourceStationViewContract(g.ToList()))
        .ToListAsync();

        // Groups with an equal Name are merged into the first group met, appending its resources.
        // Otherwise a group is added in the order the query returned it.
        foreach (ResourceStationViewContract item in resources)
        {
            var group = missionResources.FirstOrDefault(a => a.Name == item.Name);

            if (group != null)
            {
                group.Resources.AddRange(item.Resources);
            }
            else
            {
                missionResources.Add(item);
            }
        }

        return missionResources;
    }

    /// <summary>
    /// Loads resources for Cockoipt.
    /// </summary>
    public async Task<List<ResourceStationCockpitContract>> GetResourcesForStationCockpit(GetResourcesForResourceViewContract contract)
    {
        // The shared scope lives until the method returns, so it covers the query execution inside
        // GetResourceMarkerDtos.
        using var sharedContext = this.dataContextProvider.CreateSharedDataContextScope();

        var userSessionContract = await this.userSessionManager.GetCurrentUserSession();

        // Keeps undeleted mission resources of active, undeleted resources that are not grouped
        // under another mission resource and belong to the session's station department. The
        // .Value requires the session to have a station department id.
        Expression<Func<MissionResource, bool>> predicate = mr =>
            !mr.DeleteDate.HasValue &&
            mr.Resource.IsActive &&
            !mr.Resource.DeleteDate.HasValue &&
            !mr.GroupingMissionResourceId.HasValue &&
            mr.Resource.DepartmentId == userSessionContract.DepartmentStationId.Value;

        // The query is built but not executed here. The Includes make Mission and Resource
        // available to the telemetry service that runs it.
        var missionResources = this.missionResourceRepository.GetMany(predicate)
            .Include(m => m.Mission)
            .Include(m => m.Resource)
            .Distinct()
            .AsQueryable()
            .AsNoTracking();

        List<ResourceMarkerDto> resourceMarkerDto = await this.resourceTelemetryDataService.GetResourceMarkerDtos(missionResources, null, true);

        // Grouping happens in memory on the marker DTOs, again folding a null station into the
        // empty string group.
        var resources = resourceMarkerDto.GroupBy(r => r.Station ?? "")
            .Select(g => new ResourceStationCockpitContract(g.ToList()))
            .ToList();

        return resources;
    }

    /// <summary>
    /// Same loading path as GetResourcesForStationCockpit, but for a single mission resource id and
    /// without its activity, deletion or department filters. Returns the first marker of the built
    /// contract, or null when none is found.
    /// </summary>
    public async Task<GetResourceMarkerContract> GetSingleResourceForStationCockpit(Guid id)
    {
        using var sharedContext = this.dataContextProvider.CreateSharedDataContextScope();

        var missionResource = this.missionResourceRepository.GetMany(q => q.Id == id)
            .Include(m => m.Mission)
            .Include(m => m.Resource)
            .Distinct()
            .AsQueryable();

        List<ResourceMarkerDto> resourceMarkerDto = await this.resourceTelemetryDataService.GetResourceMarkerDtos(missionResource, null, true);

        return new ResourceStationCockpitContract(resourceMarkerDto.ToList()).Resources.FirstOrDefault();
    }

    /// <summary>
    /// Here the id is a resource id, not a mission resource id as in
    /// GetSingleResourceForStationCockpit. The loaded resource is wrapped in the same contract type
    /// the resource view returns.
    /// </summary>
    public async Task<MissionResourceContract> GetSingleResourceForStationView(Guid id)
    {
        var resource = await this.resourceRepository.GetSingleAsync(q => q.Id == id);

        return new MissionResourceContract(resource);
    }
}
