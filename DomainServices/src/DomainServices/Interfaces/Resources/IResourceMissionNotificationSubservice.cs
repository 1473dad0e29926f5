/*
 * Declares generating, sending and removing mission activity notifications for resources, plus
 * notifications that a mission resource has changed.
 */
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Container.MissionResource;

namespace DomainServices.Interfaces.Resources;

public interface IResourceMissionNotificationSubservice
{
    Task GenerateResourceMissionActivityNotification(CreateResourceMissionNotificationContract contract);
    /// <summary>
    /// Send and remove return a bool, while generation and the changed-resource notifications
    /// return no result.
    /// </summary>
    Task<bool> SendResourceMissionActivityNotification(MissionResourceChangeStatusRequestDto missionResourceActivityRequest);
    Task<bool> RemoveResourceMissionActivityNotification(Guid missionResourceId);
    Task SendMissionResourceChangedNotificationAfterUpdate(MissionResourceChangedNotificationAfterUpdateContract contract);
    Task SendMissionResourceChangedNotification(MissionResourceChangedNotificationContract contract);
}
