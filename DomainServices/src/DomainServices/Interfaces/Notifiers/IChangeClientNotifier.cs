/*
 * Generic notifier whose T must derive from ChangeEventBase; Notify sends one event.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface IChangeClientNotifier<T> where T : ChangeEventBase
    {
        Task Notify(T changeEvent);
    }
}
