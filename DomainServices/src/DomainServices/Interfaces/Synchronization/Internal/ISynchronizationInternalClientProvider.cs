/*
 * Returns an InternalCommunicationClient and offers a parameterless refresh.
 */
using DomainServices.Services.InternalCommunication;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationInternalClientProvider
{
    InternalCommunicationClient GetInternalCommunicationClient();
    void RefreshInternalClient();
}
