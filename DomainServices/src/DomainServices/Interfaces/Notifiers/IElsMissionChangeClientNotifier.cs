using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

/// <summary>
/// Pushes changes of ELS missions to ELS clients.
/// </summary>
public interface IElsMissionChangeClientNotifier
{
    Task Notify(MissionChangeEvent changeEvent);
}
