/*
 * Creates or updates resources from external API input, looks up a single resource for the station
 * cockpit view, and manages which administrative department stations a resource is shared with.
 * The upsert finds an existing resource by ID or external ID, then resolves or creates the named
 * resource type and copies its ServiceType and default staffing counts onto the contract. It then
 * calls Edit or Add. The cockpit lookup and the sharing helpers each work on one resource ID.
 */
using Common.Enums.EntityEnums;
using Contracts.Missions;
using DomainModel.Entitites;
using DomainModel.Interfaces;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Administration.Resources
{
    public partial class ResourceService : IResourceService
    {
        public async Task<OperationResultContract> AddUpdateFromAPILogic(AddEditResourceContract contract)
        {
            Resource? existingResource = null;

            // 1. Look for an existing resource via ID first
            if (contract.Id != null && await resourceRepository.AnyAsync(f => f.Id == contract.Id))
            {
                // This lookup does not filter on DeleteDate, unlike the external ID lookup below.
                existingResource = await resourceRepository.GetFirstOrDefaultAsync(
                    f => f.Id == contract.Id,
                    nameof(Resource.Symbol), nameof(Resource.ResourceType), nameof(Resource.ResourceDevices), nameof(Resource.ResourceSpecialEquipment));
            }

            // 2. Look for an existing resource by external ID 
            if (!String.IsNullOrWhiteSpace(contract.ExternalId))
            {
                // A match by external ID replaces any match found by ID; when nothing matches, the
                // `??` keeps the ID match.
                existingResource = await resourceRepository.GetFirstOrDefaultAsync(
                    f => f.ExternalId == contract.ExternalId && f.DeleteDate == null,
                    nameof(Resource.Symbol), nameof(Resource.ResourceType), nameof(Resource.ResourceDevices), nameof(Resource.ResourceSpecialEquipment)) ?? existingResource;
            }

            // 3. Resolve or create ResourceType
            if (!String.IsNullOrWhiteSpace(contract.ResourceType) && contract.ServiceType != ResourceServicesEnum.Other)
            {
                var resourceType = await resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType, contract.ServiceType);

                // No type exists with this name and service type. If the name is already used
                // under a different service type, the request is rejected rather than creating a
                // duplicate name.
                if (resourceType == null)
                {
                    var id = await resourceTypeService.GetIdByNameAsync(contract.ResourceType);
                    if (id != null)
                    {
                        return new AddOperationResultContract(null, false, $"ResourceType.Type already present for another ServiceType!");
                    }

                    // Create new ResourceType with request-provided limits as defaults
                    var addResult = await resourceTypeService.Add(new FormResourceTypeInputContract
                    {
                        ServiceType = contract.ServiceType,
                        Type = contract.ResourceType,
                        ExternalId = contract.ResourceType,
                        RequiredResourceLeaderCount = contract.RequiredResourceLeaderCount ?? 0,
                        RequiredGroupLeaderCount = contract.RequiredGroupLeaderCount ?? 0,
                        RequiredStaffCount = contract.RequiredStaffCount ?? 0,
                    }, null);

                    // A failed type creation is returned as is, so no resource is added or edited.
                    if (!addResult.Success)
                    {
                        return addResult;
                    }

                    // The type is read back because the Id assigned on creation is needed for
                    // ResourceTypeId.
                    resourceType = await resourceTypeService.GetByTypeNameAndServiceType(contract.ResourceType, contract.ServiceType);
                }

                // Assign ResourceType data to contract
                contract.ResourceTypeId = resourceType.Id;
                contract.ServiceType = resourceType.ServiceType;
                // Counts sent in the request take priority, and only null counts fall back to the
                // type's values. Example: RequiredStaffCount null with a type value of 4 becomes
                // 4, while an explicit 2 stays 2.
                contract.RequiredResourceLeaderCount = contract.RequiredResourceLeaderCount ?? resourceType.RequiredResourceLeaderCount;
                contract.RequiredGroupLeaderCount = contract.RequiredGroupLeaderCount ?? resourceType.RequiredGroupLeaderCount;
                contract.RequiredStaffCount = contract.RequiredStaffCount ?? resourceType.RequiredStaffCount;
            }

            // 4. Update existing resource if found (and merge fields)
            if (existingResource != null)
            {

                // Merge the contract with existing resource data
                var combinedContract = new AddEditResourceContract(existingResource).MergeContract(contract);
                // The edit contract starts from the stored resource's data and then has the
                // request merged into it.
                return await Edit(combinedContract, null);
            }

            // 5. Otherwise, add a new resource
            return await Add(contract, null);
        }


        public async Task<StationCockpitResourceContract?> GetStationCockpitResource(Guid resourceId, bool isMissionResource)
        {
            // The session, setting and query below run inside one shared data context scope.
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                var userSessionContract = await userSessionManager.GetCurrentUserSession();
                bool isDepartmentsUsageEnabled = await siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);

                // Mission resources are returned without the department filter applied to plain
                // resources.
                if (isMissionResource)
                {
                    return await missionResourceRepository.GetAll()
                        .Where(mr => mr.Id == resourceId && mr.DeleteDate == null)
                        .Select(mr => new StationCockpitResourceContract(mr))
                        .FirstOrDefaultAsync();
                }

                // When department usage is enabled, only resources whose DepartmentId equals the
                // session's DepartmentStationId are returned. Resources with no department are
                // then excluded, and the result is null.
                return await resourceRepository.GetAll()
                    .Include(x => x.MissionResources)
                    .ThenInclude(x => x.Mission)
                    .Where(r => r.Id == resourceId && r.DeleteDate == null && (!isDepartmentsUsageEnabled || (r.DepartmentId.HasValue && r.DepartmentId == (userSessionContract.DepartmentStationId))))
                    .Select(r => new StationCockpitResourceContract(r))
                    .FirstOrDefaultAsync();
            }

        }

        public async Task ShareEntityWithCurrentDepartmentStations(IHasAdministrativeDepartmentStationsContract entity)
        { 
            // Reads the station IDs already linked to this resource in the link table.
            var currentDepartments = resourceAdministrativeDepartmentStationRepository.GetAll().Where(x => x.ResourceId == entity.Id).Select(q => q.AdministrativeDepartmentStationId).ToList();

            // The already linked stations are appended to the entity's list before the current
            // user's stations are assigned.
            entity.AdministrativeDepartmentStations.AddRange(currentDepartments);
            await administrativeEntityService.AssignEntityToCurrentDepartmentStationsAsync(entity);

            // Only resource contracts are persisted here. Other entity types get their station
            // list updated in memory only.
            if (entity is AddEditResourceContract resource)
            {
                await Update(resource, null);
            }

        }

        public async Task<bool> CheckEntityIsSharedWithCurrentDepartmentStations(Guid id)
        {
            // Delegates to the shared administrative check, passing the resource repository as the
            // source.
            return await administrativeEntityService.CheckEntityIsSharedWithCurrentDepartmentStationsAsync<Resource>(resourceRepository, id);
        }
    }
}
