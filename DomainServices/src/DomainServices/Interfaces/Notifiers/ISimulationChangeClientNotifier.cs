/*
 * Adds a Notify overload for SimulationDurationChangeEvent beside the inherited one; the
 * argument's static type selects which one runs.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface ISimulationChangeClientNotifier : IChangeClientNotifier<SimulationChangeEvent>
    {
        Task Notify(SimulationDurationChangeEvent changeEvent);
    }
}
