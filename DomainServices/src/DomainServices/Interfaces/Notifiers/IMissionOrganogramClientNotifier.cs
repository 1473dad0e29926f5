/*
 * Sends a MissionOrganogramChangedEvent to clients through one asynchronous method.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;
public interface IMissionOrganogramClientNotifier
{
    Task OrganogramChanged(MissionOrganogramChangedEvent missionOrganogramChangeEvent);
}
