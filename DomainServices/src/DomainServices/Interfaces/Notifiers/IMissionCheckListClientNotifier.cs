/*
 * Sends a MissionCheckListStateChangedEvent to clients through one asynchronous method.
 */
using DomainServices.Contracts.Mission.CheckLists;

namespace DomainServices.Interfaces.Notifiers;
public interface IMissionCheckListClientNotifier
{
    Task CheckListChanged(MissionCheckListStateChangedEvent changeEvent);
}
