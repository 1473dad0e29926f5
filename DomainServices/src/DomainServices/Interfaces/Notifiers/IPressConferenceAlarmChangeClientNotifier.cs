using DomainServices.Contracts.Maps.Alarms.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IPressConferenceAlarmChangeClientNotifier
{
    Task Notify(PressConferenceAlarmChangeEvent changeEvent);
}
