using DomainServices.Contracts.Messages.ReceiversAndSenders.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IAvailableMessageReceiversAndSendersClientNotifier
{
    Task Notify(AvailableMessageReceiversAndSendersChangeEvent changeEvent);
}
