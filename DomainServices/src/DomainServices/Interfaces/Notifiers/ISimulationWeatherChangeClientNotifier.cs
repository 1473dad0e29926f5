using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers;

public interface ISimulationWeatherChangeClientNotifier
{
    Task Notify(SimulationWeatherChangeEvent changeEvent);
}
