/*
 * Declares publishing synchronization events for mission resources. The events cover creation,
 * editing, deletion, FMS change, device position change, mission time reset, mission status
 * change, grouping, expanding and ungrouping. Every call carries a site id, and all but creation
 * and position change also carry a date.
 */
using Common.Enums;
using Contracts.Mission.Resources;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Synchronization;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Resources;

public interface IResourceSynchronizationSubservice
{
    /// <summary>
    /// Creation passes both the resource and the mission resource as dependent item create
    /// contracts, together with the input contract.
    /// </summary>
    Task PublishCreateMissionResourceEvent(AddResourceInputContract addResourceInputContract, BaseSynchronizationDependentItemCreateContract resource, BaseSynchronizationDependentItemCreateContract missionResource, Guid missionId, Guid siteId);
    Task PublishEditMissionResourceEvent(EditResourceInputContract addResourceInputContract, Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified);
    Task PublishDeleteMissionResourceEvent(Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified);

    Task PublishChangeFMSResourceEvent(ChangeResourcesFMSContract fmsContract, Guid resourceId, Guid siteId, DateTime dateModified);
    /// <summary>
    /// The only member that takes a data source and the skipSynchronizationHandlerScope flag, which
    /// defaults to false. It takes no date.
    /// </summary>
    Task PublishChangeResourceDevicePositionEvent(ChangeGPSPositionContract gpsContract, Guid missionId, Guid resourceId, Guid siteId, ResourceDataSourceEnum source, bool skipSynchronizationHandlerScope = false);
    Task PublishResetMissionTimeEvent(Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified);

    Task PublishChangeMissionStatusWithoutSendingDisaptchNoteEvent(ChangeResourcesMissionStatusContract contract, Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified);
    
    Task PublishGroupResourceEvent(GroupResourceContract groupResourceContract, Guid resourceId, Guid missionResourceId, Guid missionId, Guid siteId, DateTime dateCreated);
    /// <summary>
    /// The group leader mission resource id is nullable here.
    /// </summary>
    Task PublishExpandGroupResourceEvent(ExpandGroupContract expandGroupContract, Guid? groupLeaderMissionResourceId, Guid resourceId, Guid missionId, Guid siteId, DateTime dateModified);
    /// <summary>
    /// Ungrouping needs only the mission resource id, not a resource id.
    /// </summary>
    Task PublishUnGroupResourceEvent(Guid missionResourceId, Guid missionId, Guid siteId, DateTime dateModified);
}
