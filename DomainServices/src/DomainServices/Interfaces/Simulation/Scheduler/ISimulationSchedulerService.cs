/*
 * Takes the same date contracts as ISimulationSchedulerDateSetterService but returns a typed
 * result contract per item kind: event, message or information.
 */
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Interfaces.Simulation.Scheduler;

public interface ISimulationSchedulerService
{
    Task<SetSimulationEventDateResultContract> SetEventDate(SetSimulationEventDateContract contract);

    Task<SetSimulationMessageDateResultContract> SetMessageDate(SetSimulationMessageDateContract contract);

    Task<SetSimulationInformationDateResultContract> SetInformationDate(
        SetSimulationInformationDateContract contract);
}
