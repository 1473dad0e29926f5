/*
 * Exposes an integer NotificationTime, a MarkChange signal and an asynchronous Execute.
 */
namespace DomainServices.Interfaces.Notifiers.Base
{
    public interface IIntervalSitedClientNotifier
    {
        int NotificationTime { get; }

        void MarkChange();

        Task Execute();
    }
}
