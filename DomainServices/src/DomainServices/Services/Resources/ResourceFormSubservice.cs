/*
 * Builds the data behind the mission resource form, both for adding resources to a mission and for
 * editing one existing mission resource. GetForm and GetEditForm each start from
 * GetMissionResourceFormContract, which gathers the lookup lists (resource and service types,
 * radio channels, status values, the mission's sectors and stagings, devices, districts,
 * personnel, aware mappings) and preset values for a partly shared mission. GetEditForm then loads
 * the mission resource with its related data, checks read rights unless told not to, and wraps the
 * form data together with the resource, its devices, personnel and group members. Both paths
 * withhold write and delete rights once the mission's end date has passed. Service type
 * permissions come from the permission service and are requested several times per call, so each
 * result reflects that service's answer at that moment.
 */
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using static Common.Roles.RoleRights;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Resources;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Resources;

/// <summary>
/// The dependencies are captured by the primary constructor and used directly in the methods. The
/// class keeps no other state between calls.
/// </summary>
public class ResourceFormSubservice(IRepository<MissionResource> missionResourceRepository,
                                    IRepository<OrganogramArea> organogramAreaRepository,
                                    IRepository<Mission> missionRepository,
                                    IResourceQueryingService resourceQueryingService,
                                    IResourceAuxiliaryDataService resourceSubservice,
                                    IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
                                    IResourcePermissionService resourcePermissionService,
                                    IResourcePersonnelSubservice resourcePersonnelSubservice,
                                    IMissionShareService missionShareService,
                                    IResourceTelemetryDataService resourceTelemetryDataService,
                                    IUserSessionManager userSessionManager,
                                    IRepository<Role> roleRepository,
                                    IRadioChannelService radioChannelService) : IResourceFormSubservice
{
    /// <summary>
    /// Returns the form used to add a resource to a mission. The list of existing resources is not
    /// loaded, because false is passed for fetchResources.
    /// </summary>
    public async Task<MissionResourceFormContract> GetForm(Guid missionId)
    {
        // The mission is loaded only for its EndDate, which decides below whether the form may
        // still be written.
        var mission = await missionRepository.GetSingleByIdAsync(missionId);

        MissionResourceFormContract contract = await GetMissionResourceFormContract(missionId, false);
        // indexForm refers to the same object as contract, so anything assigned through it also
        // ends up in the returned contract.
        MissionResourceFormContract indexForm = contract;

        // Replaces the ServiceTypes list that GetMissionResourceFormContract already set with one
        // built the same way from a fresh permission query: the service types the user may write.
        var lists = await GetAllowedServiceType();
        indexForm.ServiceTypes = lists;

        var permissions = await resourcePermissionService.GetResourceServiceTypePermissions();
        // A mission counts as ended only when EndDate is set and lies before the current UTC time.
        // If EndDate was yesterday, this is true and CanWrite becomes false. If EndDate is null,
        // it is false.
        var isMissionEdited = mission.EndDate is not null && mission.EndDate < DateTime.UtcNow;

        // Writing is allowed when the user may write at least one service type and the mission has
        // not ended. With no permission entries at all, Any returns false.
        contract.CanWrite = permissions.Any(s => s.CanWrite) && !isMissionEdited;

        var userSession = await userSessionManager.GetCurrentUserSession();

        // The role is looked up by the session's current role id. If no role matches, userRole is
        // null and the setting below falls back to false.
        var userRole = await roleRepository.GetAll().FirstOrDefaultAsync(q => q.Id == userSession.CurrentRoleId);
        // Functions is tested as a flags value, so the setting is true only when the role has the
        // FilterOwnDepartmentsActiveInResources bit set.
        contract.ShowOnlyOwnDepartmentResourcesSetting = userRole?.Functions.HasFlag(RoleFunctionEnum.FilterOwnDepartmentsActiveInResources) ?? false;

        return contract;
    }

    /// <summary>
    /// ignorePermissions skips only the read check. CanDelete and CanWrite are still computed from
    /// the user's permissions further down.
    /// </summary>
    public async Task<EditMissionResourceFormContract> GetEditForm(Guid missionId, Guid resourceId, bool ignorePermissions = false)
    {
        // The include paths load the related data in the same query, because the code below reads
        // Resource, Mission, devices, radio channel and personnel with their extended properties.
        var missionResource = await missionResourceRepository.GetFirstOrDefaultAsync(u => u.Id == resourceId, "RadioChannel", "MissionResourcePersonnel.ExtendedProperties.Property", "Resource", "Resource.AwareMapping", "Mission", "MissionResourceDevices");

        if (!ignorePermissions)
        {
            // Read rights are checked against the service type of the resource behind this mission
            // resource.
            await resourcePermissionService.CheckPermissions(missionResource.Resource.ServiceType, EResourceManagementRights.Read);
        }

        // Passing the resource type lets a deleted type be added to the list. The mission resource
        // id is handed on to the lookup of unused devices.
        MissionResourceFormContract formContract = await GetMissionResourceFormContract(missionId, false, missionResource.ResourceType, missionResource.Id);

        // A grouping resource takes its devices from its group leader through the reading
        // subservice. Any other resource maps its own MissionResourceDevices one to one.
        var deviceList = missionResource.IsGroupingResource
                             ? resourceDeviceReadingSubservice.GetGroupLeaderDevices(missionResource.Id)
                             : missionResource.MissionResourceDevices.Select(x => new ResourceDeviceContract(x)).ToList();

        var personnel = resourcePersonnelSubservice.MapToContract(missionResource.MissionResourcePersonnel);

        // Stays empty unless the resource is a grouping resource.
        List<MissionResourceGroupMemberContract> groupMembersIfGroup = [];

        if (missionResource.IsGroupingResource)
        {
            // Group members are the mission resources whose GroupingMissionResourceId points to
            // this one and that have no DeleteDate. They are projected inside the query. Null
            // nominal or actual crew counts become 0, IsGroupingResource is false for every
            // member, and Id and MissionResourceId both hold the member's own id.
            groupMembersIfGroup = await missionResourceRepository.GetMany(d => d.GroupingMissionResourceId == missionResource.Id && d.DeleteDate == null, "RadioChannel")
                                                                 .Select(x => new MissionResourceGroupMemberContract
                                                                              {
                                                                                  Id = x.Id,
                                                                                  ResourceId = x.ResourceId,
                                                                                  MissionResourceId = x.Id,
                                                                                  Symbol = x.SymbolId,
                                                                                  Name = x.Name,
                                                                                  NominalResourceCrewSize = new ResourceCrewSizeContract
                                                                                                            {
                                                                                                                GroupLeaderCount = x.MaxGroupLeaderCount ?? 0,
                                                                                                                ResourceLeaderCount = x.MaxResourceLeaderCount ?? 0,
                                                                                                                SCBACount = x.MaxScbaCount ?? 0,
                                                                                                                StaffCount = x.MaxStaffCount ?? 0,
                                                                                                            },
                                                                                  ResourceCrewSize = new ActualResourceCrewSizeContract
                                                                                                     {
                                                                                                         GroupLeaderCount = x.ActualGroupLeaderCount ?? 0,
                                                                                                         ResourceLeaderCount = x.ActualResourceLeaderCount ?? 0,
                                                                                                         SCBACount = x.ActualScbaCount ?? 0,
                                                                                                         StaffCount = x.ActualStaffCount ?? 0,
                                                                                                     },
                                                                                  IsGroupLeadingResource = x.IsGroupLeadingResource,
                                                                                  Email = x.Email,
                                                                                  Information = x.Information,
                                                                                  IsGroupingResource = false,
                                                                                  Location = new LocationContract
                                                                                             {
                                                                                                 MapAddress = x.Resource.MapAddress,
                                                                                                 MapLatitude = x.Resource.MapLatitude,
                                                                                                 MapLongitude = x.Resource.MapLongitude,
                                                                                             },
                                                                                  Mobile = x.Mobile,
                                                                                  Phone = x.Phone,
                                                                                  RadioCall = x.RadioCall,
                                                                                  RadioChannel = x.RadioChannelId,
                                                                                  ResourceType = x.Resource.ResourceTypeId,
                                                                                  ServiceType = x.Resource.ServiceType,
                                                                                  FMSStatus = x.InMissionFMSStatusEnum,
                                                                                  MissionStatus = x.ResourceMissionStatusEnum,
                                                                                  WorkingStatus = x.ResourceWorkingStatusEnum,
                                                                              })
                                                                 .ToListAsync();
        }

        // Combines the mission resource, its base resource, the device list, the personnel and the
        // group members into the edit contract.
        var editContract = new EditResourceContract(missionResource,
                                                    missionResource.Resource,
                                                    deviceList,
                                                    personnel,
                                                    groupMembersIfGroup);

        var userPermissions = await resourcePermissionService.GetResourceServiceTypePermissions();

        // Looks up the delete right for this resource's service type. It is false when no entry
        // exists, and SingleOrDefault throws if more than one entry matches.
        var canDeleteResource = userPermissions.Where(s => s.ResourceService == missionResource.Resource.ServiceType)
                                               .Select(s => s.CanDelete)
                                               .SingleOrDefault();

        // The same lookup, but it keeps the whole entry. The entry is null when the user has no
        // permission record for the service type.
        var resourceServicePermissions = userPermissions.SingleOrDefault(s => s.ResourceService == missionResource.Resource.ServiceType);

        // Only a grouping resource gets the list of other mission resources from the querying
        // service. For any other resource the list stays null.
        List<NonGroupMissionResourcesContract>? otherResources = missionResource.IsGroupingResource
                                                                ? await resourceQueryingService.GetEditFormMissionResourcesByMissionId(missionId, missionResource.Id)
                                                                : null;

        // The null-conditional access makes this false when Mission is not loaded or has no
        // EndDate. Otherwise the rule from GetForm applies.
        var isMissionEdited = missionResource.Mission?.EndDate is not null && missionResource.Mission?.EndDate < DateTime.UtcNow;

        // The two rights default differently when no permission entry exists for the service type.
        // For example, with no entry, CanDelete is false but CanWrite is true, as long as the
        // mission has not ended.
        var formContractEdit = new EditMissionResourceFormContract
                               {
                                   FormData = formContract,
                                   Resource = editContract,
                                   CanDelete = canDeleteResource && !isMissionEdited,
                                   CanWrite = (resourceServicePermissions == null || resourceServicePermissions.CanWrite) && !isMissionEdited,
                                   MissionResources = otherResources
                               };

        return formContractEdit;
    }

    /// <summary>
    /// Collects the service types the current user may write and turns them into enum contracts
    /// through EnumHelper. With no writable service types, the array passed on is empty.
    /// </summary>
    private async Task<List<EnumContract<ResourceServicesEnum>>> GetAllowedServiceType()
    {
        var permissions = await resourcePermissionService.GetResourceServiceTypePermissions();
        ResourceServicesEnum[] allowedTypes =
            permissions
                .Where(s => s.CanWrite)
                .Select(s => s.ResourceService)
                .ToArray();

        return EnumHelper.GetEnumContractList(allowedTypes);
    }

    /// <summary>
    /// Both callers in this class pass false for fetchResources, so Resources stays null for them.
    /// resourceType and missionResourceId are null when the form is for a new resource.
    /// </summary>
    private async Task<MissionResourceFormContract> GetMissionResourceFormContract(Guid missionId, bool fetchResources, ResourceType? resourceType = null, Guid? missionResourceId = null)
    {
        MissionResourceFormContract formContract = new MissionResourceFormContract();

        var types = await resourceSubservice.GetResourcesTypes();
        formContract.ResourceTypes = types;

        var lists = await GetAllowedServiceType();
        formContract.ServiceTypes = lists;

        formContract.RadioChannels = radioChannelService.GetAllCompact();

        // FMS and mission status lists contain every value of their enums. Working statuses are
        // limited to those returned by EnumHelper.GetVisibleEnumValues.
        formContract.FMSStatuses = Enum.GetValues(typeof(FMSResourceStatusEnum)).Cast<FMSResourceStatusEnum>().Select(a => new EnumImageContract<FMSResourceStatusEnum>(a)).ToList();
        formContract.MissionStatuses = Enum.GetValues(typeof(ResourceMissionStatusEnum)).Cast<ResourceMissionStatusEnum>().Select(a => new ResourceMissionStatusResourceContract(a)).ToList();
        formContract.WorkingStatuses = EnumHelper.GetVisibleEnumValues<ResourceWorkingStatusEnum>().Select(u => new ResourceWorkingStatusResourceContract(u)).ToList();
        // Sectors are this mission's organogram areas of type Sector or Subsector that have no
        // DeleteDate. When an area stands for a mission (MissionAsOrganogramArea is set), its
        // abbreviation is replaced by that mission's identifier, built from its dispatch number,
        // start date, year and alarm keyword.
        formContract.Sectors = await organogramAreaRepository.GetMany(o => (o.Type == OrganogramAreaTypeEnum.Sector
                                                                            || o.Type == OrganogramAreaTypeEnum.Sector
                                                                            || o.Type == OrganogramAreaTypeEnum.Subsector)
                                                                           && o.MissionId == missionId
                                                                           && o.DeleteDate == null)
                                                             .Select(o => new ResourceOrganogramAreaContract
                                                                          {
                                                                              Id = o.Id,
                                                                              Abbreviation = o.MissionAsOrganogramArea != null
                                                                                                 ? MissionIdentifierHelper.GetMissionIdentifier(o.MissionAsOrganogramArea.DispatchNumber,
                                                                                                                                                o.MissionAsOrganogramArea.StartDate,
                                                                                                                                                o.MissionAsOrganogramArea.YearId,
                                                                                                                                                o.MissionAsOrganogramArea.AlarmKeyword)
                                                                                                 : o.Abbreviation,
                                                                              SymbolId = o.SymbolId,
                                                                              SymbolLabel = o.SymbolLabel,
                                                                              Type = o.Type,
                                                                          })
                                                             .ToListAsync();

        // Stagings are this mission's undeleted areas of type Staging or Subsector. Only id,
        // abbreviation and symbol are filled, and Type is left unset here, unlike in Sectors.
        formContract.Stagings = await organogramAreaRepository.GetMany(o => (o.Type == OrganogramAreaTypeEnum.Staging
                                                                             || o.Type == OrganogramAreaTypeEnum.Staging
                                                                             || o.Type == OrganogramAreaTypeEnum.Subsector)
                                                                            && o.MissionId == missionId
                                                                            && o.DeleteDate == null)
                                                              .Select(o => new ResourceOrganogramAreaContract
                                                                           {
                                                                               Id = o.Id,
                                                                               Abbreviation = o.Abbreviation,
                                                                               SymbolId = o.SymbolId,
                                                                               SymbolLabel = o.SymbolLabel,
                                                                           })
                                                              .ToListAsync();

        // For a new form missionResourceId is null. For an edit form the id of the edited mission
        // resource is passed to the device lookup.
        formContract.CommunicationDevices = await resourceDeviceReadingSubservice.GetUnusedDevicesForMission(missionId, missionResourceId);
        formContract.Districts = await resourceSubservice.GetDistricts();

        formContract.Resources = fetchResources
                                     ? await resourceQueryingService.GetResourcesByMissionId(missionId)
                                     : null;

        formContract.Personnel = await resourcePersonnelSubservice.GetAvailablePersonnel();

        formContract.PersonnelFunctions = EnumHelper.GetEnumContractList(Array.Empty<PersonnelFunctionEnum>());

        // A null resourceType, as in GetForm, skips this step. A type with a DeleteDate is
        // appended so the edited resource's own type has an entry in the list.
        if (resourceType?.DeleteDate != null)
        {
            formContract.ResourceTypes.Add(new ResourceTypeContract(resourceType));
        }

        // Asks whether the mission is only partly shared with the current user, and which
        // organogram area is involved.
        var missionSharePartlyData = await missionShareService.GetIsPartlySharedForCurrentUser(missionId);

        if (missionSharePartlyData.IsPartlyShared)
        {
            // For a partly shared mission, the form preselects the Mission status and the shared
            // area. The values are passed as an anonymous object, so their names come from the
            // member names used here: MissionStatus and OrganogramAreaId.
            formContract.PreSelectedValues = new { MissionStatus = ResourceMissionStatusEnum.Mission, missionSharePartlyData.OrganogramAreaId };
        }

        // Aware mappings are loaded for every form, whether it is a new form or an edit form.
        formContract.AwareMappings = await resourceTelemetryDataService.GetAwareMappings();

        return formContract;
    }
}
