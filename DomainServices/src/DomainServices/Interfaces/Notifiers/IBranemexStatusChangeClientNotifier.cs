using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IBranemexStatusChangeClientNotifier
{
    Task Notify(BranemexStatusChangeEvent changeEvent);
}
