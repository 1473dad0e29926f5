/*
 * Returns the current MessageSynchronizationContext, creating one unless asked not to. It also
 * opens disposable shared scopes, either plain or with a message contract.
 */
using System;
using DomainServices.Services.Messages.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Messages;

public interface IMessageSynchronizationContextProvider
{
    /// <summary>
    /// The return type is the concrete MessageSynchronizationContext, not the interface.
    /// </summary>
    MessageSynchronizationContext GetContext(bool createIfNecessary = true);
    IDisposable CreateSharedScope();
    IDisposable CreateSharedScope(ISynchronizationMessageContract synchronizationMessageContract);
}
