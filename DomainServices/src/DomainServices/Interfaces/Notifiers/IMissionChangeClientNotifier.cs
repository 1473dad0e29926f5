using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IMissionChangeClientNotifier
{
    Task Notify(MissionChangeEvent changeEvent);

    Task Notify(MissionLockEvent lockEvent);
}
