using DomainServices.Contracts.Messages.MessageExistence.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IMessageExistenceClientNotifier
{
    Task Notify(MessageExistenceChangeEvent changeEvent);

    Task Notify(MessageExistenceWithStatusChangeEvent changeEvent);

    Task Notify(ExternalMessageWithoutMissionExistenceChangeEvent changeEvent);

    Task Notify(NotViewedExternalMessageWithoutMissionExistenceChangeEvent changeEvent);

    Task Notify(ActiveRoleInMissionChangeEvent changeEvent);
}
