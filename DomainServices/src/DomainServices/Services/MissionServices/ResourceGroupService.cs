/*
 * Manages groups of resources within a mission. It creates a grouping resource from existing
 * members, adds members to a group, reconciles a group's member list, ungroups, deletes a group
 * with its members, and lists group templates. A group lives on two parallel layers: Resource rows
 * linked by GroupingResourceId and MissionResource rows linked by GroupingMissionResourceId.
 * Creation, expansion and ungrouping update both layers. Write paths run inside a transaction or
 * shared data-context scope and check CoordinationHead rights for the service types involved. They
 * then update markers and staff counts, notify clients, publish a synchronization event and queue
 * a per-mission request into the message receivers container. CreateFromEvent runs the same
 * creation path as Create, but takes its identifiers and timestamp from a synchronization
 * contract.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using static Common.Roles.RoleRights;
using MiviZo.Controllers.Mission;
using DomainModel;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Administration.Resources.ResourceDevices;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources.ResourceDevices;
using DomainServices.Contracts.Synchronization.Resources;
using DomainServices.Dto.Messages.RequestHandling;
using DomainServices.Interfaces.Administration.Resources;
using DomainServices.Interfaces.Messages.RequestHandling;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Resources;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;

namespace DomainServices.Services.MissionServices;

/// <summary>
/// Keeps no per-call state of its own. Everything an operation changes is an entity loaded through
/// the injected repositories and saved back through them.
/// </summary>
public class ResourceGroupService : IResourceGroupService
{
    /// <summary>
    /// Supplies the transaction scopes used by Ungroup, CreateInternal and UpdateGroupMembers, and
    /// the shared data-context scopes used by Expand and DeleteGroupWithMembers. Transactional
    /// paths finish with an explicit CommitAsync.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IRepository<Resource> resourceRepository;
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<ResourceGroupTemplate> resourceGroupTemplateRepository;
    private readonly IRepository<ResourceGroupNameHint> resourceGroupNameHintRepository;
    private readonly IUserSessionManager userSessionManager;
    private readonly IResourceMissionNotificationSubservice resourceMissionNotificationSubservice;
    private readonly IResourceAuxiliaryDataService resourceAuxiliaryDataService;
    private readonly IResourceDeviceReadingSubservice resourceDeviceReadingSubservice;
    private readonly IResourceDeviceModificationService resourceDeviceModificationService;
    private readonly IResourceFMSSubservice resourceFMSSubservice;
    private readonly IResourceStatusService resourceStatusService;
    private readonly IResourceMissionActivitySubservice resourceMissionActivitySubservice;
    private readonly IResourceQueryingService resourceQueryingService;
    private readonly IResourcePermissionService resourcePermissionService;
    /// <summary>
    /// Receives one request per mission after a group change. Entries are added with TryAdd, keyed
    /// by the mission id.
    /// </summary>
    private readonly IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer;
    private readonly IMissionResourceMarkerSubservice missionResourceMarkerSubservice;
    private readonly IResourceSynchronizationSubservice resourceSynchronizationSubservice;

    private readonly IOperationContext operationContext;

    /// <summary>
    /// All collaborators are injected and stored as given; none are checked for null here.
    /// </summary>
    public ResourceGroupService(IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IRepository<Resource> resourceRepository,
        IRepository<MissionResource> missionResourceRepository,
        IRepository<ResourceGroupTemplate> resourceGroupTemplateRepository,
        IRepository<ResourceGroupNameHint> resourceGroupNameHintRepository,
        IUserSessionManager userSessionManager,
        IResourceMissionNotificationSubservice resourceMissionNotificationSubservice,
        IResourceAuxiliaryDataService resourceAuxiliaryDataService,
        IResourceDeviceReadingSubservice resourceDeviceReadingSubservice,
        IResourceDeviceModificationService resourceDeviceModificationService,
        IResourceFMSSubservice resourceFMSSubservice,
        IResourceStatusService resourceStatusService,
        IResourceMissionActivitySubservice resourceMissionActivitySubservice,
        IResourceQueryingService resourceQueryingService,
        IResourcePermissionService resourcePermissionService,
        IAvailableMessageReceiversAndSendersRequestContainer availableMessageReceiversAndSendersRequestContainer,
        IMissionResourceMarkerSubservice missionResourceMarkerSubservice,
        IResourceSynchronizationSubservice resourceSynchronizationSubservice,
        IOperationContext operationContext)
    {
        this.dataContextProvider = dataContextProvider;
        this.resourceRepository = resourceRepository;
        this.missionResourceRepository = missionResourceRepository;
        this.userSessionManager = userSessionManager;
        this.resourceMissionNotificationSubservice = resourceMissionNotificationSubservice;
        this.resourceAuxiliaryDataService = resourceAuxiliaryDataService;
        this.resourceFMSSubservice = resourceFMSSubservice;
        this.resourceStatusService = resourceStatusService;
        this.resourceDeviceReadingSubservice = resourceDeviceReadingSubservice;
        this.resourceDeviceModificationService = resourceDeviceModificationService;
        this.resourceMissionActivitySubservice = resourceMissionActivitySubservice;
        this.resourceQueryingService = resourceQueryingService;
        this.resourceGroupTemplateRepository = resourceGroupTemplateRepository;
        this.resourcePermissionService = resourcePermissionService;
        this.resourceGroupNameHintRepository = resourceGroupNameHintRepository;
        this.availableMessageReceiversAndSendersRequestContainer = availableMessageReceiversAndSendersRequestContainer;
        this.missionResourceMarkerSubservice = missionResourceMarkerSubservice;
        this.resourceSynchronizationSubservice = resourceSynchronizationSubservice;
        this.operationContext = operationContext;
    }

    /// <summary>
    /// Dissolves a grouping mission resource. Live members are detached and take over the group's
    /// statuses, and the grouping Resource and MissionResource are soft-deleted through DeleteDate.
    /// After the commit, clients are notified and an ungroup event is published. With
    /// ignorePermissions set, the rights check is skipped. When dateDeleted is given, it replaces
    /// the current UTC time as the timestamp for every change.
    /// </summary>
    public async Task<OperationResultContract> Ungroup(Guid missionResourceId, DateTime? dateDeleted = null, bool ignorePermissions = false)
    {
        await using var scope = dataContextProvider.CreateTransactionScope();
        // Loads the group together with its Resource and Mission. Resource supplies the service
        // type for the rights check and is passed to UngroupResource. Mission supplies the
        // department station id that NotifyClient reads.
        var missionResourceGroup = await missionResourceRepository.GetSingleByIdAsync(missionResourceId, nameof(MissionResource.Resource), nameof(MissionResource.Mission));
        // Only a row flagged as a grouping resource can be ungrouped. Any other row raises a
        // validation error bound to missionResourceId before anything is modified.
        if (!missionResourceGroup.IsGroupingResource)
        {
            throw new ValidationErrorException(new ValidationError()
            {
                MemberName = nameof(missionResourceId),
                ClientMessage = new TranslatedClientMessage("Ungroup_MissionResource_NotGroupingResource")
            });
        }

        if (!ignorePermissions)
        {
            // Only the grouping resource's own service type is checked here, not the members'
            // service types.
            await resourcePermissionService.CheckPermissions(missionResourceGroup.Resource.ServiceType,
                EResourceManagementRights.CoordinationHead);
        }

        // One timestamp serves as the delete date, the event time and the status change context,
        // so all records of this ungroup agree.
        var modified = dateDeleted ?? DateTime.UtcNow;

        // Only live members (DeleteDate null) are loaded, together with their Resource, and only
        // those are detached below.
        var missionResourceGroupMembers = await missionResourceRepository.GetMany(d => d.GroupingMissionResourceId == missionResourceGroup.Id && d.DeleteDate == null, nameof(MissionResource.Resource)).ToListAsync();
        // The mission-level detach runs before the resource-level one. Both run inside the same
        // transaction, so they are committed together or not at all.
        await UngroupMissionResource(missionResourceGroup, missionResourceGroupMembers, modified);

        await UngroupResource(missionResourceGroup.Resource, modified);

        // Notification, event publication and the receivers request all come after the commit. If
        // any step above throws, none of them is sent.
        await scope.CommitAsync();

        await NotifyClient(missionResourceGroup);

        // The event carries the original mission resource id, its mission and site, and the same
        // timestamp used for the deletion.
        await resourceSynchronizationSubservice.PublishUnGroupResourceEvent(missionResourceId, missionResourceGroup.MissionId, missionResourceGroup.SiteId, modified);

        var availableMessageReceiversAndSendersRequestContainer = this.availableMessageReceiversAndSendersRequestContainer;
        var missionId = missionResourceGroup.MissionId;
        var connectionSiteId = missionResourceGroup.MissionId;
        // Queues a receivers request for this mission, together with the site id of the current
        // authorized session.
        availableMessageReceiversAndSendersRequestContainer.TryAdd(missionId, new AvailableMessageReceiversAndSendersRequestDto(connectionSiteId, await userSessionManager.GetCurrentSiteIdAuthorized()));

        return new OperationResultContract();
    }

    /// <summary>
    /// A fresh resource id and mission resource id are generated, and the current UTC time is used.
    /// CreateFromEvent supplies these three values from a synchronization contract instead.
    /// </summary>
    public async Task<AddResourceGroupResultContract> Create(GroupResourceContract group)
    {
        return await CreateInternal(group, Guid.NewGuid(), Guid.NewGuid(), DateTime.UtcNow);
    }

    /// <summary>
    /// Builds a grouping Resource and MissionResource from the members and the chosen leader, then
    /// links the members to them, all in one transaction. Returns DuplicatedName, without
    /// committing anything, when the name is already taken for the leader's service type. Otherwise
    /// returns Success after the commit.
    /// </summary>
    private async Task<AddResourceGroupResultContract> CreateInternal(GroupResourceContract group, Guid resourceId, Guid missionResourceId, DateTime dateCreated)
    {
        await using var scope = dataContextProvider.CreateTransactionScope();

        // Members are the mission resources listed in ResourceMemberIds, loaded with their
        // Resource. Ids that match no row are simply missing from the list.
        var members = await missionResourceRepository.GetMany(r => group.ResourceMemberIds.Contains(r.Id)).Include(r => r.Resource).ToListAsync();

        // A soft-deleted member anywhere in the list aborts the whole creation with an
        // ArgumentException.
        if (members.Any(m => m.DeleteDate.HasValue))
        {
            throw new ArgumentException("Contract contains members which are deleted");
        }

        // Single throws if the leader id is not among the loaded members, so the leader must also
        // be listed in ResourceMemberIds.
        var missionResourceGroupLeader = members.Single(r => r.Id == group.GroupLeaderMissionResourceId);
        // The leader's Resource is read separately. Its service type, FMS status, radio data and
        // map position become the group's.
        var resourceGroupLeader = await resourceRepository.GetSingleByIdAsync(missionResourceGroupLeader.ResourceId);
        var nameHints = await resourceGroupNameHintRepository.GetAll().ToListAsync();
        // Picks the first name hint whose Text matches the trimmed name, either alone or followed
        // by whitespace and digits. Example: with hint "Unit", both "Unit" and "Unit 7" match. The
        // hint Text is inserted into the pattern as a regular expression, not as literal text.
        var matchingResourceGroupNameHint = nameHints.FirstOrDefault(r => Regex.IsMatch(group.Name.Trim(), $"^({r.Text})(\\s+\\d+)?$"));
        if (matchingResourceGroupNameHint != null)
        {
            // AsAsyncEnumerable moves the regex filter into memory, where it runs over every live
            // mission resource and not only this mission's. Each name of the form hint,
            // whitespace, digits is turned into its numeric index.
            var sameGroupNameHintMissionResourcesIndexes = await missionResourceRepository
                .GetMany(mr => mr.DeleteDate == null)
                .AsAsyncEnumerable()
                .Where(mr => Regex.IsMatch(mr.Name, $"^({matchingResourceGroupNameHint.Text})\\s+\\d+$"))
                .Select(mr => ParseResourceGroupNameIndex(mr.Name, matchingResourceGroupNameHint.Text))
                .ToListAsync();
            // The group gets the next free index, and any number the user typed is replaced.
            // Example: existing "Unit 2" and "Unit 5" give indexes [2, 5], so the name becomes
            // "Unit 6". With no existing match, the name is "Unit 1".
            group.Name = sameGroupNameHintMissionResourcesIndexes.Count == 0 ? matchingResourceGroupNameHint.Text + " 1" : $"{matchingResourceGroupNameHint.Text} {sameGroupNameHintMissionResourcesIndexes.Max() + 1}";
        }

        // The duplicate check uses the possibly renamed name and the leader's service type. It is
        // skipped when AllowDuplicateName is set, and its early return happens before the rights
        // check and before any write.
        if (!group.AllowDuplicateName && await resourceQueryingService.IsNameAndServiceTypeAlreadyUsed(group.Name, resourceGroupLeader.ServiceType, null))
        {
            return new AddResourceGroupResultContract(ResourceAddEditResultEnum.DuplicatedName);
        }

        // Service types of all members plus the leader's. Distinct removes the repeat, since the
        // leader is also one of the members.
        var involvedServiceTypes = members.Select(x => x.Resource.ServiceType).ToList();
        involvedServiceTypes.Add(resourceGroupLeader.ServiceType);
        await resourcePermissionService.CheckPermissions(involvedServiceTypes.Distinct(), EResourceManagementRights.CoordinationHead);

        // Copies identity, status and radio data from the leader. FMSStatusDate is reset to the
        // creation time, and every nominal count is the sum over all members' resources, leader
        // included.
        var resource = new Resource()
        {
            Id = resourceId,
            Name = group.Name,
            SymbolId = group.SymbolId,
            ResourceTypeId = group.ResourceTypeId,
            ServiceType = resourceGroupLeader.ServiceType,
            IsGroupingResource = true,
            FMSStatusEnum = resourceGroupLeader.FMSStatusEnum,
            FMSStatusDate = dateCreated,
            FMSStatusSource = resourceGroupLeader.FMSStatusSource,
            RadioCall = resourceGroupLeader.RadioCall,
            RadioChannelId = resourceGroupLeader.RadioChannelId,
            IsActive = true,
            DateModified = dateCreated,
            NominalGroupLeaderCount = members.Sum(s => s.Resource.NominalGroupLeaderCount),
            NominalScbaCount = members.Sum(s => s.Resource.NominalScbaCount),
            NominalResourceLeaderCount = members.Sum(s => s.Resource.NominalResourceLeaderCount),
            NominalStaffCount = members.Sum(s => s.Resource.NominalStaffCount)
        };
        // The group's map position is the leader's longitude, latitude and address. Whether that
        // location is complete later decides IsVisibleOnMap.
        var resourceLocation = new GeoLocation(resourceGroupLeader.MapLongitude, resourceGroupLeader.MapLatitude, resourceGroupLeader.MapAddress);
        resource.SetMapPosition(resourceLocation);
        await resourceRepository.AddAsync(resource);
        // Devices attached to the leader are linked to the new grouping resource with connection
        // type GroupingResourceId.
        await AssignDevicesByGropingResourceId(resourceGroupLeader, resource);

        // The mission-level group takes its working and mission statuses, radio data and
        // organogram area from the leader's mission resource. Both status dates are set to the
        // creation time.
        var ws = new MissionResource
        {
            Id = missionResourceId,
            Name = group.Name,
            SymbolId = group.SymbolId,
            ResourceId = resource.Id,
            MissionId = group.MissionId,
            ResourceWorkingStatusEnum = missionResourceGroupLeader.ResourceWorkingStatusEnum,
            ResourceMissionStatusEnumDate = dateCreated,
            ResourceWorkingStatusEnumDate = dateCreated,
            ResourceMissionStatusEnum = missionResourceGroupLeader.ResourceMissionStatusEnum,
            RadioCall = missionResourceGroupLeader.RadioCall,
            RadioChannelId = missionResourceGroupLeader.RadioChannelId,
            IsGroupingResource = true,
            IsVisibleOnMap = resourceLocation.IsComplete,
            DateModified = dateCreated,
            OrganogramAreaId = missionResourceGroupLeader.OrganogramAreaId
        };
        var missionResource = ws;
        await missionResourceRepository.AddAsync(missionResource);
        missionResource.Resource = resource;
        // Records a marker history entry for the new group's resource in this mission.
        await missionResourceMarkerSubservice.AddMarkerHistoryEntryAsync(missionResource.ResourceId, missionResource.MissionId, true);

        // Links the members to the group, hides their markers and computes the group's staff
        // counts. The returned instance is the same group entity, now updated.
        missionResource = await MarkMissionResourcesAsGroupMembers(group.GroupLeaderMissionResourceId, members, missionResource, dateCreated);
        // The same link on the resource layer, where the leader's Resource is flagged as group
        // leader.
        await MarkResourcesAsGroupMembers(resourceGroupLeader.Id, members.Select(x => x.Resource).ToList(), resource, dateCreated);

        // Publishes the contract, carrying the name as possibly rewritten above, together with the
        // generated ids and the creation timestamp. Unlike in Ungroup, the event and the receivers
        // request below are sent before this method commits.
        await resourceSynchronizationSubservice.PublishGroupResourceEvent(group, resource.Id, missionResource.Id, missionResource.MissionId, missionResource.SiteId, dateCreated);

        var availableMessageReceiversAndSendersRequestContainer = this.availableMessageReceiversAndSendersRequestContainer;
        var missionId = missionResource.MissionId;
        var connectionSiteId = missionResource.MissionId;
        availableMessageReceiversAndSendersRequestContainer.TryAdd(missionId, new AvailableMessageReceiversAndSendersRequestDto(connectionSiteId, await userSessionManager.GetCurrentSiteIdAuthorized()));

        // Previous statuses are null, so the activity record treats the group's current statuses
        // as its starting state.
        await resourceMissionActivitySubservice.UpdateResourceMissionActivity(new()
        {
            MissionResourceId = missionResource.Id,
            MissionId = missionResource.MissionId,
            PreviousMissionStatus = null,
            CurrentMissionStatus = missionResource.ResourceMissionStatusEnum,
            PreviousWorkingStatus = null,
            CurrentWorkingStatus = missionResource.ResourceWorkingStatusEnum
        }, missionResource);

        var result = new AddResourceGroupResultContract(ResourceAddEditResultEnum.Success);
        // Saves the group mission resource once more, after the activity update, and then commits.
        await missionResourceRepository.UpdateAsync(missionResource);
        await scope.CommitAsync();
        // The Mission navigation is not assigned on this new entity in the code above, so the
        // department station id in the notification depends on whatever the data context supplies.
        await NotifyClient(missionResource);

        return result;
    }

    /// <summary>
    /// Adds existing mission resources to an existing group. It uses a shared data-context scope
    /// rather than its own transaction; when called from UpdateGroupMembers, it runs inside that
    /// method's transaction. The rights check covers the group's service type and those of the new
    /// members. groupLeaderMissionResourceId, if given, decides which new member leads.
    /// </summary>
    public async Task<OperationResultContract> Expand(ExpandGroupContract expandContract, Guid? groupLeaderMissionResourceId = null, DateTime? dateModified = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var modified = dateModified ?? DateTime.UtcNow;
            // One query loads the new members and the grouping mission resource together, each
            // with its Resource.
            var missionResources = await missionResourceRepository.GetMany(r => expandContract.NewMembersMissionResourceIds.Contains(r.Id) || r.Id == expandContract.GroupingMissionResourceId)
                .Include(r => r.Resource).ToListAsync();
            var involvedServiceTypes = missionResources.Select(x => x.Resource.ServiceType).Distinct();
            await resourcePermissionService.CheckPermissions(involvedServiceTypes, EResourceManagementRights.CoordinationHead);

            // Splits the result by id. First throws if the group id itself was not found.
            var newMembersMissionResources = missionResources.Where(d => d.Id != expandContract.GroupingMissionResourceId).ToList();
            var groupingMissionResource = missionResources.First(r => r.Id == expandContract.GroupingMissionResourceId);
            // Each new member's leader flag becomes true only if its id equals the given leader
            // id. A null leader id clears the flag on every new member.
            groupingMissionResource = await MarkMissionResourcesAsGroupMembers(groupLeaderMissionResourceId, newMembersMissionResources, groupingMissionResource, dateModified);
            // Passing null as the leader id means no Resource is flagged as leader on this path.
            // The group's Resource comes from the Include above.
            await MarkResourcesAsGroupMembers(null, newMembersMissionResources.Select(x => x.Resource).ToList(), groupingMissionResource.Resource, dateModified);
            await NotifyClient(groupingMissionResource);
            // Takes the mission of the first loaded row. The request below is queued only when a
            // mission id was found.
            var missionId = missionResources.Any() ? missionResources.Select(x => x.MissionId).First() : null as Guid?;
            if (missionId != null)
            {
                var availableMessageReceiversAndSendersRequestContainer = this.availableMessageReceiversAndSendersRequestContainer;
                var missionId1 = missionId.Value;
                var connectionSiteId = missionId.Value;
                availableMessageReceiversAndSendersRequestContainer.TryAdd(missionId1, new AvailableMessageReceiversAndSendersRequestDto(connectionSiteId, await userSessionManager.GetCurrentSiteIdAuthorized()));
            }
            // The event repeats the request contract and the leader id, so the receiving side can
            // apply the same expansion.
            await resourceSynchronizationSubservice.PublishExpandGroupResourceEvent(expandContract, groupLeaderMissionResourceId, groupingMissionResource.Id, groupingMissionResource.MissionId, groupingMissionResource.SiteId, modified);
            return new OperationResultContract();
        }
    }

    /// <summary>
    /// Soft-deletes a group mission resource and every live member at one timestamp, removing their
    /// markers and clearing their organogram area. Members are deleted rather than detached, and
    /// Resource rows are left untouched. The caller's entity is modified directly and is not
    /// reloaded.
    /// </summary>
    public async Task DeleteGroupWithMembers(MissionResource missionResource, DateTime? dateDeleted = null)
    {
        var missionResourceGroup = missionResource;

        using (dataContextProvider.CreateSharedDataContextScope())
        {
            var modified = dateDeleted ?? DateTime.UtcNow;
            // Members are found through their link to the group, so the query runs before anything
            // is marked as deleted.
            var missionResourceGroupMembers = await missionResourceRepository.GetMany(d => d.GroupingMissionResourceId == missionResourceGroup.Id && d.DeleteDate == null)
                .ToListAsync();

            await missionResourceMarkerSubservice.DeleteMarkerAsync(missionResourceGroup.Id);

            foreach (var groupMemberMissionResource in missionResourceGroupMembers)
            {
                await missionResourceMarkerSubservice.DeleteMarkerAsync(groupMemberMissionResource.Id);
                groupMemberMissionResource.DeleteDate = modified;
                groupMemberMissionResource.DateModified = modified;
                groupMemberMissionResource.OrganogramAreaId = null;
            }

            missionResourceGroup.DeleteDate = modified;
            missionResourceGroup.DateModified = modified;
            missionResourceGroup.OrganogramAreaId = null;

            // Members and the group are saved in a single range update.
            var missionResourcesToUpdate = new List<MissionResource>(missionResourceGroupMembers) { missionResourceGroup };
            await missionResourceRepository.UpdateRangeAsync(missionResourcesToUpdate);

            var availableMessageReceiversAndSendersRequestContainer = this.availableMessageReceiversAndSendersRequestContainer;
            var missionId = missionResource.MissionId;
            var connectionSiteId = missionResource.MissionId;
            availableMessageReceiversAndSendersRequestContainer.TryAdd(missionId, new AvailableMessageReceiversAndSendersRequestDto(connectionSiteId, await userSessionManager.GetCurrentSiteIdAuthorized()));
        }
    }

    /// <summary>
    /// Assembles the data for the group dialog: name hints sorted by text, resource types, and the
    /// visible service type values.
    /// </summary>
    public async Task<MissionResourceGroupDialogFormContract> GetGroupForm()
    {
        var resourceGroupNameHints = await resourceGroupNameHintRepository.GetAll().OrderBy(r => r.Text).Select(r => new ResourceGroupNameHintContract
        {
            Text = r.Text
        }).ToListAsync();

        return new MissionResourceGroupDialogFormContract
        {
            ResourceTypes = await resourceAuxiliaryDataService.GetResourcesTypes(),
            ServiceTypes = EnumHelper.GetVisibleEnumContractList<ResourceServicesEnum>(),
            GroupNameHints = resourceGroupNameHints
        };
    }

    /// <summary>
    /// Links the given members to the grouping mission resource, sets their leader flags, hides
    /// their markers and saves them. It then reloads all live members of the group, including the
    /// ones just linked, and recomputes the group's staff counts before saving the group and
    /// returning it.
    /// </summary>
    private async Task<MissionResource> MarkMissionResourcesAsGroupMembers(Guid? groupLeaderMissionResourceId, List<MissionResource> members, MissionResource groupingMissionResource,
        DateTime? dateModified = null)
    {
        var modified = dateModified ?? DateTime.UtcNow;
        foreach (var member in members)
        {
            if (member.Id == groupLeaderMissionResourceId)
            {
                member.IsGroupLeadingResource = true;
            }

            member.GroupingMissionResourceId = groupingMissionResource.Id;
            member.DateModified = modified;
            // This assignment decides the flag and overwrites the one above. Example: with leader
            // id X and members X and Y, X gets true and Y gets false.
            member.IsGroupLeadingResource = groupLeaderMissionResourceId != null && groupLeaderMissionResourceId == member.Id;
            await missionResourceMarkerSubservice.ChangeMarkerVisibility(member, isVisible: false);
        }

        // Members are saved before the query below, which must find them among the group's members
        // for the maximum counts to include them.
        await missionResourceRepository.UpdateRangeAsync(members);

        var existingResourceMissionResources = await missionResourceRepository.GetAll().Where(mr => mr.GroupingMissionResourceId == groupingMissionResource.Id && mr.DeleteDate == null)
            .Include(m => m.Resource)
            .ToListAsync();

        // Actual counts grow by the newly added members only, while maximum counts are recomputed
        // from all live members.
        groupingMissionResource = await UpdateMissionResourceGroupStaff(members, existingResourceMissionResources, groupingMissionResource, dateModified);
        await missionResourceRepository.UpdateAsync(groupingMissionResource);
        return groupingMissionResource;
    }

    /// <summary>
    /// Sets GroupingResourceId and DateModified on each Resource. The leader flag is only ever set
    /// to true, for the one matching id, and is never cleared here.
    /// </summary>
    private async Task MarkResourcesAsGroupMembers(Guid? groupLeaderResourceId, List<Resource> newMembers, Resource groupingResource, DateTime? dateModified = null)
    {
        var modified = dateModified ?? DateTime.UtcNow;
        foreach (var member in newMembers)
        {
            if (member.Id == groupLeaderResourceId)
            {
                member.IsGroupLeadingResource = true;
            }

            member.GroupingResourceId = groupingResource.Id;
            member.DateModified = modified;
        }

        await resourceRepository.UpdateRangeAsync(newMembers);
    }

    /// <summary>
    /// Copies the source resource's mission devices to the target, keeping each device's Id and
    /// ResourceId and marking the connection as GroupingResourceId. When the source has no devices,
    /// nothing is written.
    /// </summary>
    private async Task AssignDevicesByGropingResourceId(Resource sourceResource, Resource targetResource)
    {
        var devices = await resourceDeviceReadingSubservice.GetMissionResourceDevices(sourceResource.Id);
        if (devices.Any())
        {
            await resourceDeviceModificationService.UpsertMissionResourceDevices(targetResource.Id,
                devices.Select(x => new MissionResourceDeviceContract()
                {
                    ConnectionType = ResourceDeviceConnectionType.GroupingResourceId,
                    Id = x.Id,
                    ResourceId = x.ResourceId,
                    MonitoringId = x.MonitoringId,
                    OPTA = x.OPTA
                }).ToList());
        }
    }

    /// <summary>
    /// Sends an Update notification for the mission. The department station id is null when the
    /// Mission navigation is not loaded.
    /// </summary>
    private async Task NotifyClient(MissionResource missionResource)
    {
        await resourceMissionNotificationSubservice.SendMissionResourceChangedNotification(new MissionResourceChangedNotificationContract
        {
            ActionType = ActionTypeEnum.Update,
            DepartmentStationId = missionResource.Mission?.MainDepartmentStationId,
            MissionId = missionResource.MissionId
        });
    }

    /// <summary>
    /// Detaches every Resource linked to the group. A member whose FMS status differs from the
    /// group's is switched to the group's status, with source Device and no history entry.
    /// Afterwards the grouping resource is soft-deleted, its device grouping assignments are
    /// cleared, and members and group are saved together. Unlike the mission-level query, this one
    /// does not filter on DeleteDate.
    /// </summary>
    private async Task UngroupResource(Resource groupingResource, DateTime deleteDate)
    {
        var resourceGroupMembers = await resourceRepository.GetMany(r => r.GroupingResourceId == groupingResource.Id).ToListAsync();
        foreach (var resourceMember in resourceGroupMembers)
        {
            resourceMember.GroupingResourceId = null;
            // Example: with the group at status 3 and a member at 2, the member is changed to 3. A
            // member already at 3 is left as it is.
            if (resourceMember.FMSStatusEnum != groupingResource.FMSStatusEnum)
            {
                await resourceFMSSubservice.ChangeFMSStatus(new ChangeResourcesFMSContract
                {
                    FMSStatus = groupingResource.FMSStatusEnum,
                    ResourceId = resourceMember.Id,
                    Source = ResourceDataSourceEnum.Device
                }, writeHistory: false);
            }
        }
        groupingResource.DeleteDate = deleteDate;
        await resourceDeviceModificationService.ClearGroupingAssign(groupingResource.Id);

        var missionResourcesToUpdate = new List<Resource>(resourceGroupMembers) { groupingResource };
        await resourceRepository.UpdateRangeAsync(missionResourcesToUpdate);
    }

    /// <summary>
    /// Handles each member one at a time: clears the link and the leader flag, gives it the group's
    /// mission status, working status and organogram area through the status service, and shows its
    /// marker again. Then the group's marker is deleted and the group is soft-deleted, saved
    /// together with the members.
    /// </summary>
    private async Task UngroupMissionResource(MissionResource missionResourceGroup, List<MissionResource> missionResourceGroupMembers, DateTime deleteDate)
    {
        foreach (var resourceMember in missionResourceGroupMembers)
        {
            resourceMember.GroupingMissionResourceId = null;
            resourceMember.IsGroupLeadingResource = false;
            await resourceStatusService.ChangeMissionStatus(new()
            {
                MissionId = missionResourceGroup.MissionId,
                WorkingStatus = missionResourceGroup.ResourceWorkingStatusEnum,
                MissionStatus = missionResourceGroup.ResourceMissionStatusEnum,
                ReceiverMissionResourceIds = new[] { resourceMember.Id },
                OrganogramAreaId = missionResourceGroup.OrganogramAreaId
            });
            await missionResourceMarkerSubservice.ChangeMarkerVisibility(resourceMember, isVisible: true);
        }

        await missionResourceMarkerSubservice.DeleteMarkerAsync(missionResourceGroup);

        missionResourceGroup.DeleteDate = deleteDate;
        var missionResourcesToUpdate = new List<MissionResource>(missionResourceGroupMembers) { missionResourceGroup };
        await missionResourceRepository.UpdateRangeAsync(missionResourcesToUpdate);
    }

    /// <summary>
    /// Returns every template, unpaged, with IsUsedInMission evaluated against the given mission.
    /// </summary>
    public async Task<List<ResourceGroupTemplateMainDataContract>> GetResourceGroupTemplates(Guid missionId)
    {
        Expression<Func<ResourceGroupTemplate, bool>> condition = template => true;
        var res = await GetFilteredResourceGroupTemplateMainDataContracts(missionId, condition);
        return res.Item1;
    }

    /// <summary>
    /// Returns null when no template has the given id.
    /// </summary>
    public async Task<ResourceGroupTemplateMainDataContract> GetResourceGroupTemplateById(Guid missionId, Guid resourceGroupTemplateId)
    {
        Expression<Func<ResourceGroupTemplate, bool>> condition = template => template.Id == resourceGroupTemplateId;
        // IsUsedInMission is computed against the mission resources of the given mission.
        var res = await GetFilteredResourceGroupTemplateMainDataContracts(missionId, condition);
        return res.Item1.FirstOrDefault();
    }

    /// <summary>
    /// Builds a filter from the request: templates in ExceptionResourceGroupTemplateIds are
    /// excluded, then an optional service type and an optional name search are added with
    /// PredicateBuilder.And. Search text that is empty or whitespace is ignored.
    /// </summary>
    public async Task<ResourcesGroupTemplatePagedMainDataContract> GetPagedResourceGroupTemplates(GetResourceSearchContract resourceFilterContract)
    {
        Expression<Func<ResourceGroupTemplate, bool>> condition = template => !resourceFilterContract.ExceptionResourceGroupTemplateIds.Any(id => id == template.Id);
        if (resourceFilterContract.ServiceType != null)
        {
            condition = PredicateBuilder.And<ResourceGroupTemplate>(
                template => template.ServiceType == resourceFilterContract.ServiceType,
                condition);
        }

        if (!string.IsNullOrWhiteSpace(resourceFilterContract.SearchText))
        {
            // The match is a case-insensitive substring test. A null template name is treated as
            // empty, so it never matches a non-empty search.
            condition = PredicateBuilder.And<ResourceGroupTemplate>(
                template => (template.Name ?? "").ToLower().Contains(resourceFilterContract.SearchText.ToLower()),
                condition);
        }

        var resourceGroupTemplatePagedMainDataContract = new ResourcesGroupTemplatePagedMainDataContract();
        var filteredResourceGroupTemplateMainDataContracts = await GetFilteredResourceGroupTemplateMainDataContracts(resourceFilterContract.MissionId, condition,
            resourceFilterContract.Skip, resourceFilterContract.Take);
        resourceGroupTemplatePagedMainDataContract.Resources = filteredResourceGroupTemplateMainDataContracts.Item1;
        resourceGroupTemplatePagedMainDataContract.TotalCount = filteredResourceGroupTemplateMainDataContracts.Item2;

        return resourceGroupTemplatePagedMainDataContract;
    }

    /// <summary>
    /// Returns one page of matching templates as contracts, together with the count of all matches
    /// ignoring skip and take. A negative take means no limit. Example: skip 20 and take 10 over 45
    /// matches return up to 10 items with a count of 45.
    /// </summary>
    private async Task<(List<ResourceGroupTemplateMainDataContract> res, int count)> GetFilteredResourceGroupTemplateMainDataContracts(Guid missionId,
        Expression<Func<ResourceGroupTemplate, bool>> condition,
        int skip = 0,
        int take = -1)
    {
        var resourceGroupTemplateQueryResult = resourceGroupTemplateRepository.GetMany(condition);

        // Collects the template ids referenced by this mission's live mission resources;
        // IsUsedInMission is a lookup in this list.
        var usedTemplatesIds = await missionResourceRepository.GetMany(mr => mr.MissionId == missionId && mr.DeleteDate == null)
            .Select(mr => mr.ResourceGroupTemplateId).ToListAsync();

        var resourceGroupTemplates = (await resourceGroupTemplateQueryResult
            .Include(r => r.ResourceGroupTemplateMembers)
            .Skip(skip)
            .Take(take < 0 ? int.MaxValue : take)
            .ToListAsync())
            .Select(r => new ResourceGroupTemplateMainDataContract
            {
                Id = r.Id,
                Name = r.Name,
                Symbol = r.SymbolId,
                ResourceType = r.ResourceTypeId,
                ServiceType = r.ServiceType,
                RadioCall = r.RadioCall,
                RadioChannel = r.RadioChannelId,
                IsUsedInMission = usedTemplatesIds.Contains(r.Id),
                ResourceGroupTemplateId = r.Id,
                Members = r.ResourceGroupTemplateMembers.Select(m => new ResourceGroupMemberContract
                {
                    ResourceId = m.ResourceId,
                    IsGroupLeadingResource = m.IsGroupLeadingResource
                }).ToList()
            });

        // The count is a separate query on the filtered but unpaged query, and it runs
        // synchronously.
        return (resourceGroupTemplates.ToList(), resourceGroupTemplateQueryResult.Count());
    }

    /// <summary>
    /// Returns the resource id when the resource exists and was updated, and null when it does not
    /// exist. UpsertGroupMemberMissionResource relies on that null to create the resource instead.
    /// </summary>
    public async Task<Guid?> MarkResourceAsGrouped(Guid resourceId, Guid groupingResourceId, bool isGroupLeader, DateTime? dateModified = null)
    {
        var resource = await resourceRepository.GetSingleOrDefaultAsync(x => x.Id == resourceId);
        if (resource != null)
        {
            resource.GroupingResourceId = groupingResourceId;
            resource.IsGroupLeadingResource = isGroupLeader;
            resource.DateModified = dateModified ?? DateTime.UtcNow;
            await resourceRepository.UpdateAsync(resource);
        }

        return resource?.Id;
    }

    /// <summary>
    /// Actual counts are increased by the added members. Each maximum count is rebuilt from all
    /// members: a member's Resource nominal count is used when present, otherwise the member's own
    /// maximum. Example: nominal 4 and 3 plus a member without Resource with maximum 2 gives 9. All
    /// null gives 0.
    /// </summary>
    private async Task<MissionResource> UpdateMissionResourceGroupStaff(List<MissionResource> addedMembers, List<MissionResource> allMembers, MissionResource group,
        DateTime? dateNodified = null)
    {
        group.ActualGroupLeaderCount = AddToGroupStaff(group.ActualGroupLeaderCount, addedMembers.Select(m => m.ActualGroupLeaderCount));
        group.ActualResourceLeaderCount = AddToGroupStaff(group.ActualResourceLeaderCount, addedMembers.Select(m => m.ActualResourceLeaderCount));
        group.ActualScbaCount = AddToGroupStaff(group.ActualScbaCount, addedMembers.Select(m => m.ActualScbaCount));
        group.ActualStaffCount = AddToGroupStaff(group.ActualStaffCount, addedMembers.Select(m => m.ActualStaffCount));

        group.MaxGroupLeaderCount = NullableSum(allMembers.Select(m => m.Resource?.NominalGroupLeaderCount ?? m.MaxGroupLeaderCount)) ?? 0;
        group.MaxResourceLeaderCount = NullableSum(allMembers.Select(m => m.Resource?.NominalResourceLeaderCount ?? m.MaxResourceLeaderCount)) ?? 0;
        group.MaxScbaCount = NullableSum(allMembers.Select(m => m.Resource?.NominalScbaCount ?? m.MaxScbaCount)) ?? 0;
        group.MaxStaffCount = NullableSum(allMembers.Select(m => m.Resource?.NominalStaffCount ?? m.MaxStaffCount)) ?? 0;

        group.DateModified = dateNodified ?? DateTime.UtcNow;
        return group;
    }

    /// <summary>
    /// Example: group 4 with added [2, null, 3] gives 9. Group null with added [2] gives 2. Group
    /// null with every added value null stays null.
    /// </summary>
    private int? AddToGroupStaff(int? groupStaff, IEnumerable<int?> addedMembersStaff)
    {
        return NullableSum(addedMembersStaff.Prepend(groupStaff));
    }

    /// <summary>
    ///   Nevyplněné hodnoty v mission resource, je třeba vyčíslit z jednotlivých členů skupiny
    /// </summary>
    public async Task AssignStaffToMissionResourceGroup(List<MissionResource> missionResourcesMemeberList, MissionResource addedMissionResource, DateTime? dateModified = null)
    {
        // Sums the members' actual counts, skipping nulls. A sum is null only when every member
        // has null for that count.
        var actualGroupLeaderCount = NullableSum(missionResourcesMemeberList.Select(ms => ms.ActualGroupLeaderCount));
        var actualResourceLeaderCount = NullableSum(missionResourcesMemeberList.Select(ms => ms.ActualResourceLeaderCount));
        var actualScbaCount = NullableSum(missionResourcesMemeberList.Select(ms => ms.ActualScbaCount));
        var actualStaffCount = NullableSum(missionResourcesMemeberList.Select(ms => ms.ActualStaffCount));

        // Each maximum is the larger of the members' sum and this resource's current actual count,
        // or null when both are null. Example: members sum 6 and own actual 8 give maximum 8.
        // These lines must run before the actual counts are overwritten below, because they read
        // the old values.
        addedMissionResource.MaxGroupLeaderCount = actualGroupLeaderCount.HasValue || addedMissionResource.ActualGroupLeaderCount.HasValue ? Math.Max(actualGroupLeaderCount ?? 0, addedMissionResource.ActualGroupLeaderCount ?? 0) : null;
        addedMissionResource.MaxResourceLeaderCount = actualResourceLeaderCount.HasValue || addedMissionResource.ActualResourceLeaderCount.HasValue ? Math.Max(actualResourceLeaderCount ?? 0, addedMissionResource.ActualResourceLeaderCount ?? 0) : null;
        addedMissionResource.MaxScbaCount = actualScbaCount.HasValue || addedMissionResource.ActualScbaCount.HasValue ? Math.Max(actualScbaCount ?? 0, addedMissionResource.ActualScbaCount ?? 0) : null;
        addedMissionResource.MaxStaffCount = actualStaffCount.HasValue || addedMissionResource.ActualStaffCount.HasValue ? Math.Max(actualStaffCount ?? 0, addedMissionResource.ActualStaffCount ?? 0) : null;

        // Actual counts are replaced by the members' sums, so the example above ends with actual 6
        // and maximum 8.
        addedMissionResource.ActualResourceLeaderCount = actualResourceLeaderCount;
        addedMissionResource.ActualGroupLeaderCount = actualGroupLeaderCount;
        addedMissionResource.ActualStaffCount = actualStaffCount;
        addedMissionResource.ActualScbaCount = actualScbaCount;
        addedMissionResource.DateModified = dateModified ?? DateTime.UtcNow;

        await missionResourceRepository.UpdateAsync(addedMissionResource);
    }

    /// <summary>
    /// member.MissionResourceId must have a value, otherwise reading Value throws. Returns null,
    /// with nothing written, when no such mission resource exists.
    /// </summary>
    public async Task<MissionResource> AssignMissionResourceToGroup(ResourceGroupMemberInputContract member, Guid groupingMissionResourceId, DateTime? dateModified = null)
    {
        var missionResource = await missionResourceRepository.GetSingleOrDefaultAsync(x => x.Id == member.MissionResourceId!.Value);
        if (missionResource != null)
        {
            missionResource.GroupingMissionResourceId = groupingMissionResourceId;
            missionResource.IsGroupLeadingResource = member.IsGroupLeadingResource;
            missionResource.DateModified = dateModified ?? DateTime.UtcNow;
            await missionResourceRepository.UpdateAsync(missionResource);
            await missionResourceRepository.UpdateSinglePropertyAsync(missionResource, mr => mr.GroupingMissionResourceId);
        }

        return missionResource;
    }

    /// <summary>
    /// Either links an existing Resource to the group or creates a new one from the member data. It
    /// then links the member's mission resource when one is given, returning it, or returns null.
    /// </summary>
    public async Task<MissionResource> UpsertGroupMemberMissionResource(ResourceGroupMemberInputContract member, Guid groupingResourceId, Guid groupingMissionResourceId,
        DateTime? dateModified = null)
    {
        Guid? dbResourceId = null;
        if (member.Id.HasValue)
        {
            dbResourceId = await MarkResourceAsGrouped(member.Id.Value, groupingResourceId, member.IsGroupLeadingResource, dateModified);
        }

        // Reached when member.Id is missing or names no stored resource. A given Id is kept for
        // the new entity, and member.Id is set to the id that AddAsync returns.
        if (!dbResourceId.HasValue)
        {
            var resourceEntity = member.GetResource();
            resourceEntity.GroupingResourceId = groupingResourceId;
            resourceEntity.IsGroupLeadingResource = member.IsGroupLeadingResource;
            resourceEntity.DateCreated = dateModified ?? DateTime.UtcNow;

            if (member.Id.HasValue)
            {
                resourceEntity.Id = member.Id.Value;
            }

            member.Id = await resourceRepository.AddAsync(resourceEntity);
        }

        if (member.MissionResourceId.HasValue)
        {
            return await AssignMissionResourceToGroup(member, groupingMissionResourceId, dateModified);
        }

        return null;
    }

    /// <summary>
    /// Reconciles the group's membership with the given list inside one transaction. The dictionary
    /// of current members serves as the set to remove: each listed current member is taken out of
    /// it, and whatever remains at the end is extracted from the group.
    /// </summary>
    public async Task UpdateGroupMembers(MissionResource groupingMissionResource, List<EditResourceGroupMembersInputContract> members, DateTime? dateUpdated = null)
    {
        await using var scope = dataContextProvider.CreateTransactionScope();
        // Runs before any write, so a list with more than one leader changes nothing.
        Validate(members);

        // Current members are found by their link to this group alone, without a DeleteDate
        // filter.
        var existingResources = await missionResourceRepository.GetMany(d => d.GroupingMissionResourceId == groupingMissionResource.Id)
            .ToDictionaryAsync(r => r.Id);

        var newMembersMissionResourceIds = new List<Guid>();
        foreach (var member in members)
        {
            // A member without a mission resource gets a new one, already linked to the group. Its
            // id is still passed to Expand, so staff counts and markers are handled there.
            if (!member.MissionResourceId.HasValue)
            {
                var missionResource = await AddNewMissionResource(groupingMissionResource, member.ResourceId, member.IsGroupLeadingResource);
                newMembersMissionResourceIds.Add(missionResource.Id);
                member.MissionResourceId = missionResource.Id;
            }
            else if (existingResources.TryGetValue(member.MissionResourceId.Value, out var existingMember))
            {
                // Only a change of the leader flag is saved for a member already in the group.
                if (existingMember.IsGroupLeadingResource != member.IsGroupLeadingResource)
                {
                    existingMember.IsGroupLeadingResource = member.IsGroupLeadingResource;
                    await missionResourceRepository.UpdateSinglePropertyAsync(existingMember, d => d.IsGroupLeadingResource);
                }

                existingResources.Remove(member.MissionResourceId.Value);
            }
            else
            {
                // An id not among the current members is an existing mission resource outside this
                // group, so it is added through Expand.
                newMembersMissionResourceIds.Add(member.MissionResourceId.Value);
            }
        }

        // Validate allows at most one flagged member, so this is the sole leader or null. Expand
        // applies it only to the members it adds.
        var groupLeader = members.FirstOrDefault(d => d.IsGroupLeadingResource)?.MissionResourceId;
        await Expand(new()
        {
            NewMembersMissionResourceIds = newMembersMissionResourceIds,
            GroupingMissionResourceId = groupingMissionResource.Id
        }, groupLeader);

        // Current members missing from the list are detached, not deleted.
        await Extract(existingResources.Values.ToArray());

        // Recomputes the maximum counts on the group entity from its live members as they stand
        // after the expansion and extraction above.
        UpdateMaxStaffCount(groupingMissionResource);

        await scope.CommitAsync();
    }

    /// <summary>
    /// Uses the same rule as UpdateMissionResourceGroupStaff: nominal count from the member's
    /// Resource, otherwise the member's own maximum, and 0 when nothing is known.
    /// </summary>
    private void UpdateMaxStaffCount(MissionResource groupingResource)
    {
        var addedMembers = missionResourceRepository.GetMany(r => r.GroupingMissionResourceId == groupingResource.Id && r.DeleteDate == null)
            .Include(r => r.Resource)
            .ToList();

        groupingResource.MaxGroupLeaderCount = NullableSum(addedMembers.Select(ms => ms.Resource?.NominalGroupLeaderCount ?? ms.MaxGroupLeaderCount)) ?? 0;
        groupingResource.MaxResourceLeaderCount = NullableSum(addedMembers.Select(ms => ms.Resource?.NominalResourceLeaderCount ?? ms.MaxResourceLeaderCount)) ?? 0;
        groupingResource.MaxScbaCount = NullableSum(addedMembers.Select(ms => ms.Resource?.NominalScbaCount ?? ms.MaxScbaCount)) ?? 0;
        groupingResource.MaxStaffCount = NullableSum(addedMembers.Select(ms => ms.Resource?.NominalStaffCount ?? ms.MaxStaffCount)) ?? 0;
    }

    /// <summary>
    /// Sums only the non-null values and returns null when there are none. Example: [null, 2, 5]
    /// gives 7, while [null] and [] give null. Sum throws OverflowException if the total exceeds
    /// int range.
    /// </summary>
    private int? NullableSum(IEnumerable<int?> source)
    {
        var values = source.Where(v => v.HasValue).ToList();
        return values.Any() ? values.Sum() : null;
    }

    /// <summary>
    /// Zero or one leader is accepted; two or more throw InvalidOperationException.
    /// </summary>
    private static void Validate(List<EditResourceGroupMembersInputContract> members)
    {
        var groupLeaderCount = members.Count(x => x.IsGroupLeadingResource);

        if (groupLeaderCount > 1)
        {
            throw new InvalidOperationException("Group cannot have more than one leader");
        }
    }

    /// <summary>
    /// Creates a mission resource for a stored resource inside the group's mission. Maximum and
    /// actual counts both start at the resource's nominal values, statuses and their dates come
    /// from the group, and contact and symbol data come from the resource. The resource's devices
    /// are then copied to the new row.
    /// </summary>
    private async Task<MissionResource> AddNewMissionResource(MissionResource groupingMissionResource, Guid resourceId, bool isGroupLeadingResource)
    {
        var resource = await resourceRepository.GetSingleByIdAsync(resourceId);

        var missionResource = new MissionResource
        {
            MaxGroupLeaderCount = resource.NominalGroupLeaderCount,
            MaxScbaCount = resource.NominalScbaCount,
            MaxStaffCount = resource.NominalStaffCount,
            MaxResourceLeaderCount = resource.NominalResourceLeaderCount,
            ActualStaffCount = resource.NominalStaffCount,
            ActualGroupLeaderCount = resource.NominalGroupLeaderCount,
            ActualResourceLeaderCount = resource.NominalResourceLeaderCount,
            ActualScbaCount = resource.NominalScbaCount,
            Email = resource.Email,
            ResourceId = resource.Id,
            DistrictId = resource.DistrictId,
            GroupingMissionResourceId = groupingMissionResource.Id,
            IsGroupLeadingResource = isGroupLeadingResource,
            Information = resource.Information,
            IsDoctorResource = resource.IsDoctorResource,
            IsTransportResource = resource.IsTransportResource,
            MissionId = groupingMissionResource.MissionId,
            Mobile = resource.Mobile,
            Name = resource.Name,
            Phone = resource.Phone,
            RadioCall = resource.RadioCall,
            RadioChannelId = resource.RadioChannelId,
            ResourceMissionStatusEnum = groupingMissionResource.ResourceMissionStatusEnum,
            ResourceMissionStatusEnumDate = groupingMissionResource.ResourceMissionStatusEnumDate,
            ResourceWorkingStatusEnum = groupingMissionResource.ResourceWorkingStatusEnum,
            ResourceWorkingStatusEnumDate = groupingMissionResource.ResourceWorkingStatusEnumDate,
            SymbolId = resource.SymbolId,
            SymbolBrush = resource.SymbolBrush,
            SymbolLabel = resource.SymbolLabel,
        };

        await missionResourceRepository.AddAsync(missionResource);

        await CopyResourceDevicesToMissionResource(resource.Id, missionResource.Id);

        return missionResource;
    }

    private async Task CopyResourceDevicesToMissionResource(Guid resourceId, Guid missionResourceId)
    {
        List<ResourceDeviceContract> devices = await resourceDeviceReadingSubservice.GetDevicesByResourceId(resourceId);
        if (devices == null || !devices.Any())
        {
            return;
        }

        // Copied devices start linked by ResourceId and carry no Id or ResourceId, so the
        // upsert treats them as new entries.
        await resourceDeviceModificationService.UpsertMissionResourceDevices(missionResourceId,
            devices.Select(x => new MissionResourceDeviceContract()
            {
                MonitoringId = x.MonitoringId,
                OPTA = x.OPTA,
                ConnectionType = ResourceDeviceConnectionType.ResourceId
            }).ToList());
    }

    /// <summary>
    /// Clears only the mission-level link and leader flag, and saves all rows in one range update.
    /// The members' Resource rows and markers are not touched here.
    /// </summary>
    private async Task Extract(MissionResource[] missionResourcesToExtract)
    {
        foreach (var missionResource in missionResourcesToExtract)
        {
            missionResource.GroupingMissionResourceId = null;
            missionResource.IsGroupLeadingResource = false;
        }

        await missionResourceRepository.UpdateRangeAsync(missionResourcesToExtract);
    }
    /// <summary>
    /// Drops as many leading characters as the hint text has, trims the rest and parses it.
    /// Example: "Unit 12" with hint "Unit" gives "12", so 12. A remainder that does not parse as an
    /// int gives 0.
    /// </summary>
    private static int ParseResourceGroupNameIndex(string resourceGroupName, string resourceGroupNameHint)
    {
        resourceGroupName = resourceGroupName.Remove(0, resourceGroupNameHint.Length).Trim();
        return int.TryParse(resourceGroupName, out var index) ? index : 0;
    }

    /// <summary>
    /// A null contract throws ArgumentNullException. Otherwise creation runs through the same path
    /// as Create with the contract's ids and date, so name-hint renumbering and the duplicate-name
    /// check run again on this side.
    /// </summary>
    public async Task<AddResourceGroupResultContract> CreateFromEvent(GroupResourceSynchronizationContract groupResourceSynchronizationContract)
    {
        if (groupResourceSynchronizationContract == null)
        {
            throw new ArgumentNullException(nameof(groupResourceSynchronizationContract));
        }

        return await CreateInternal(groupResourceSynchronizationContract.Contract, groupResourceSynchronizationContract.ResourceId, groupResourceSynchronizationContract.MissionResourceId,
            groupResourceSynchronizationContract.DateCreated);
    }
}
