using DomainServices.Contracts.Maps.Alarms.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IBriefingAlarmChangeClientNotifier
{
    Task Notify(BriefingAlarmChangeEvent changeEvent);
}
