using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Synchronization.Resources;
using DomainModel.Entitites;

namespace DomainServices.Interfaces.Mission;

/// <summary>
/// Grouping of mission resources under a leader resource, plus group templates.
/// </summary>
public interface IResourceGroupService
{
    Task<AddResourceGroupResultContract> Create(GroupResourceContract group);

    /// <summary>
    /// Same as Create, but driven by a synchronization event from another site.
    /// </summary>
    Task<AddResourceGroupResultContract> CreateFromEvent(GroupResourceSynchronizationContract groupResourceSynchronizationContract);

    /// <summary>
    /// Dissolves the group of the given mission resource.
    /// </summary>
    Task<OperationResultContract> Ungroup(Guid missionResourceId, DateTime? dateDeleted = null, bool ignorePermissions = false);

    /// <summary>
    /// Deletes the grouping resource together with all of its members.
    /// </summary>
    Task DeleteGroupWithMembers(DomainModel.Entitites.MissionResource missionResource, DateTime? dateDeleted = null);

    /// <summary>
    /// Adds to an existing group.
    /// </summary>
    Task<OperationResultContract> Expand(ExpandGroupContract expandContract, Guid? groupLeaderMissionResourceId = null, DateTime? dateModified = null);

    /// <summary>
    /// Returns null when no mission resource was marked.
    /// </summary>
    Task<Guid?> MarkResourceAsGrouped(
        Guid resourceId,
        Guid groupingResourceId,
        bool isGroupLeader,
        DateTime? dateModified = null);

    /// <summary>
    /// Moves staff from the member resources onto the resource just added to the group.
    /// </summary>
    Task AssignStaffToMissionResourceGroup(List<DomainModel.Entitites.MissionResource> missionResourcesMemeberList,
        DomainModel.Entitites.MissionResource addedMissionResource,
        DateTime? dateModified = null);

    /// <summary>
    /// Returns the member mission resource as the entity now attached to the group.
    /// </summary>
    Task<DomainModel.Entitites.MissionResource> AssignMissionResourceToGroup(
        ResourceGroupMemberInputContract member,
        Guid groupingMissionResourceId,
        DateTime? dateModified = null);

    /// <summary>
    /// Assigns a memeber resource to a grouping resource for managing regular mission resource.
    /// If the member is regular mission resource that is currently grouped then in creates
    /// - in the first phase - the copy of the regular mission resource but with the new group member.
    /// The copy becomes group member in the grouping resource and the old one is soft deleted.
    /// </summary>
    Task<DomainModel.Entitites.MissionResource> UpsertGroupMemberMissionResource(
        ResourceGroupMemberInputContract member,
        Guid groupingResourceId,
        Guid groupingMissionResourceId,
        DateTime? dateModified = null);

    Task<MissionResourceGroupDialogFormContract> GetGroupForm();

    Task<List<ResourceGroupTemplateMainDataContract>> GetResourceGroupTemplates(Guid missionId);

    /// <summary>
    /// Replaces the group's membership with the given list.
    /// </summary>
    Task UpdateGroupMembers(DomainModel.Entitites.MissionResource groupingMissionResource, List<EditResourceGroupMembersInputContract> members, DateTime? dateUpdated = null);

    /// <summary>
    /// Paged template listing for the given search filter.
    /// </summary>
    Task<MiviZo.Controllers.Mission.ResourcesGroupTemplatePagedMainDataContract> GetPagedResourceGroupTemplates(GetResourceSearchContract resourceFilterContract);

    Task<ResourceGroupTemplateMainDataContract> GetResourceGroupTemplateById(Guid missionId, Guid resourceGroupTemplateId);
}
