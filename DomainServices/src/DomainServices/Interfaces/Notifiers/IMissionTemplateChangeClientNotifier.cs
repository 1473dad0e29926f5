using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IMissionTemplateChangeClientNotifier
{
    Task Notify(MissionTemplateChangeEvent changeEvent);
}
