using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface IStorybookChangeNotifier
{
    Task Notify(StorybookChangeEvent changeEvent);
}
