using DomainServices.Contracts.Maps.Alarms.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface ICrisisAlarmChangeClientNotifier
{
    Task Notify(CrisisAlarmChangeEvent changeEvent);
}
