/*
 * Disposable scope that gathers events until Commit is awaited. Each event comes with its
 * exchange, store, publish and queue flags, security context and headers.
 */
using MiviZo.Infrastructure.UserSession.Interfaces;
using DomainModel.Security;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal.Events;

public interface IEventTransactionScope : IDisposable
{
    /// <summary>
    /// AddEvent is synchronous, so nothing is awaited per event. Only Commit returns a Task.
    /// </summary>
    void AddEvent(BaseSynchronizationEvent currentEvent, string exchangeName, bool store, bool publish, bool internalQueue, ISecurityContext context, ISecurityContextProvider securityContextProvider, List<string> headers);
    Task Commit();
}
