/*
 * Answers three read-only queries about resources: which strings must stay unique, which
 * station-grouped mission resource to show for an id, and whether a telemetry ID is already taken.
 * The mission lookup limits both repository queries to the current user's department and its
 * children. It then merges the mission-linked rows and the plain resource rows by station. The
 * telemetry check trims the input before matching and can skip one resource id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Contracts.Mission.Resources;
using Contracts.Resources;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.Resources;

public partial class ResourceService : IResourceService,
    IImportableEntityService<AddEditResourceContract>,
    IUniqueEntityService,
    IAddableEntityService<AddEditResourceContract>,
    IEditableEntityService<AddEditResourceContract>,
    ISynchronizedAdministrativeEntityService<AddEditResourceContract, AddEditResourceContract, ListIdsContract>,
    IExportableEntityService<ResourceImportContract>,
    IImportableAdministrativeEntityService
{
    #region IAdministrativeEntityService<AddEditResourceContract, AddEditResourceContract, ListIdsContract>

    public async Task<IList<UniqueValueContract>> GetUniqueStringsAsync()
    {
        // Tracking is turned off because the rows are only projected and read, never saved.
        var query = CreateGetAllQuery().AsNoTracking();
        var resources = await query.Select(x => new { x.Id, x.ExternalId, x.Name, x.ServiceType }).ToListAsync();
        // Each resource yields one unique value, keyed by its Id, whose only checked string is its
        // ExternalId.
        return resources
            .Select(x => new UniqueValueContract(x.Id, x.ExternalId, new List<string> { x.ExternalId }))
            .ToList();
    }

    #endregion

    public async Task<MissionResourceContract?> GetMissionResourceById(Guid id)
    {
        var currentUser = await userSessionManager.GetCurrentUserSession();
        var departmentsIds = await usersDepartmentsSubservice.GetIdOfCurrentDepartmentWithItsChildren(currentUser);
        // An empty department list means no department filter. Otherwise the resource's
        // DepartmentId must be set and in the list, so the Guid.Empty fallback is never what gets
        // compared. Rows are grouped by Station, with a null station grouped under "".
        var missionResources = await missionResourceRepository
            .GetMany(q => q.Id == id && (!departmentsIds.Any() || q.Resource.DepartmentId.HasValue && departmentsIds.Contains(q.Resource.DepartmentId ?? Guid.Empty)))
            .Include(m => m.Mission)
            .Include(m => m.Resource)
            .Distinct()
            .GroupBy(r => r.Resource.Station ?? "")
            .Select(g => new ResourceStationViewContract(g.ToList()))
            .ToListAsync();

        // The plain resource query uses the same scope and the same grouping by station, so its
        // groups can be matched to the mission groups below.
        var resource = await resourceRepository
            .GetMany(q => q.Id == id && (!departmentsIds.Any() || q.DepartmentId.HasValue && departmentsIds.Contains(q.DepartmentId ?? Guid.Empty)))
            .GroupBy(r => r.Station ?? "")
            .Select(g => new ResourceStationViewContract(g.ToList()))
            .ToListAsync();

        foreach (var item in resource)
        {
            // For example, mission groups "A" and a resource group "A" merge into one "A" group. A
            // resource group "B" with no mission counterpart is appended as a new group.
            var existing = missionResources.FirstOrDefault(r => r.Station == item.Station);
            if (existing != null)
            {
                existing.Resources.AddRange(item.Resources);
            }
            else
            {
                missionResources.Add(item);
            }
        }

        // Returns null when neither query found a row for the id within the current department and
        // its children (any department when the session has none); otherwise the first resource of
        // the first station group is taken.
        return missionResources.FirstOrDefault()?.Resources?.FirstOrDefault();
    }

    /// <summary>
    /// Checks whether a telemetry ID is already assigned to another resource.
    /// </summary>
    /// <param name="telemetryId">Telemetry ID to test.</param>
    /// <param name="excludeResourceId">
    /// When provided, resources whose <c>Id</c> matches this value are ignored. Intended
    /// for edit scenarios where the current entity already owns the telemetry ID.
    /// </param>
    public async Task<IsTelemetryIdAlreadyUsedResultContract> CheckTelemetryIdUniquenessAsync(
        string? telemetryId, Guid? excludeResourceId = null)
    {
        var missingResult = new IsTelemetryIdAlreadyUsedResultContract { IsTelemetryIdMissing = true };

        // Null, empty or whitespace-only input returns the missing flag without touching the
        // database.
        if (string.IsNullOrWhiteSpace(telemetryId))
        {
            return missingResult;
        }

        // Trimming lets " T1 " match a stored "T1". The query then compares the trimmed value for
        // exact equality.
        var normalisedId = telemetryId.Trim();

        var query = resourceRepository
            .GetMany(q => q.TelemetryId == normalisedId);

        if (excludeResourceId.HasValue)
        {
            query = query.Where(q => q.Id != excludeResourceId.Value);
        }

        // Only the first match is fetched. When several resources share the ID, which owner is
        // reported is not fixed by any ordering here.
        var owner = await query
            .Select(q => new { q.Name, q.ServiceType })
            .FirstOrDefaultAsync();

        if (owner is not null)
        {
            var ownerLabel = owner.Name;
            var ownerServiceType = owner.ServiceType;
            return new IsTelemetryIdAlreadyUsedResultContract
            {
                IsTelemetryIdAlreadyUsed = true,
                OwnerLabel = ownerLabel,
                OwnerServiceType = ownerServiceType,
                Message = $"Telemetry ID '{normalisedId}' already belongs to '{ownerLabel}'."
            };
        }

        // No other resource holds the ID, so a default contract is returned with no flags set
        // here.
        return new IsTelemetryIdAlreadyUsedResultContract();
    }
}
