/*
 * Sends a synchronization refresh notification addressed to a list of user ids.
 */
namespace DomainServices.Interfaces.Notifiers
{
    public interface ISynchronizationRefreshClientNotifier
    {
        Task SendSynchronizationRefreshNotification(List<Guid> users);
    }
}
