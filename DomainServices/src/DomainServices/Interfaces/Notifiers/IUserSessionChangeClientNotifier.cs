using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IUserSessionChangeClientNotifier
{
    Task Notify(UserSessionChangeEvent changeEvent);
}
