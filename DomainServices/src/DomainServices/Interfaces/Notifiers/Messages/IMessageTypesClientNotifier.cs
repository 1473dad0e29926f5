using DomainServices.Contracts.Messages.Types;

namespace DomainServices.Interfaces.Notifiers.Messages;

public interface IMessageTypesClientNotifier
{
    Task Notify(MessageTypeChangeEvent changeEvent);
}
