using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IMissionMessageChangeNotifier
{
    Task Notify(MissionMessageChangeEvent changeEvent);
}
