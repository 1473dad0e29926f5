/*
 * Two notifications share SimulationTimerChangedEvent: one for state changes, one for simulation
 * date-time changes.
 */
using DomainModel.ChangeEvents;

namespace DomainServices.Interfaces.Notifiers
{
    public interface ISimulationTimerChangeNotifier
    {
        Task NotifyAboutStateChange(SimulationTimerChangedEvent changedEvent);

        Task NotifyAboutSimulationDateTimeChange(SimulationTimerChangedEvent changedEvent);
    }
}
