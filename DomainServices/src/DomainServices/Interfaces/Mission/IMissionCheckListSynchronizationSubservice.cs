/*
 * Declares publishing create and edit events for a mission checklist, each carrying the contract,
 * id, mission, timestamp and site.
 */
using DomainServices.Contracts.Mission.CheckLists;

namespace DomainServices.Interfaces.Mission;

public interface IMissionCheckListSynchronizationSubservice
{
    Task PublishCreateEvent(MissionCheckListAddEditContract addDamageContract, Guid id, Guid missionId, DateTime dateCreated, Guid siteId);

    Task PublishEditEvent(MissionCheckListAddEditContract addDamageContract, Guid id, Guid missionId, DateTime dateModified, Guid siteId);
}
