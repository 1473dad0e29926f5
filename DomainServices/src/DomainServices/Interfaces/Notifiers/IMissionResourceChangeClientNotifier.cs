/*
 * Sends a MissionResourceChangedEvent to clients through one asynchronous method.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface IMissionResourceChangeClientNotifier
    {
        Task MissionResourceChanged(MissionResourceChangedEvent missionStatus);
    }
}
