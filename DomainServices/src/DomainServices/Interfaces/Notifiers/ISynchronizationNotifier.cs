/*
 * Reports connection restore with a string parameter, connection loss with no parameter, and
 * synchronization progress with a contract.
 */
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Notifiers
{
    public interface ISynchronizationNotifier
    {
        Task NotifyAboutConnectionRestore(string param);

        Task NofityAboutConnectionLost();

        Task NotifyAboutSynchronizationProgress(SynchronizationClientProgressContract notifyContract);
    }
}
