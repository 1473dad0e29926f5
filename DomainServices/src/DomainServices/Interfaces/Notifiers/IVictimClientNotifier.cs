/*
 * Sends a VictimChangedEvent to clients through one asynchronous method.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface IVictimClientNotifier
    {
        Task VictimsChanged(VictimChangedEvent changedEvent);
    }
}
