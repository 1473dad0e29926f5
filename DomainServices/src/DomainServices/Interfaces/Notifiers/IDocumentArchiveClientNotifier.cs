/*
 * Sends a DocumentArchiveChangedEvent to clients through one asynchronous method.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;
public interface IDocumentArchiveClientNotifier
{
    Task DocumentArchiveChanged(DocumentArchiveChangedEvent changedEvent);
}
