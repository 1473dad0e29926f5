/*
 * Sets event, message and information dates from scheduler contracts; unlike
 * ISimulationSchedulerService, these tasks return no result.
 */
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Interfaces.Simulation.Scheduler;

public interface ISimulationSchedulerDateSetterService
{
    Task SetEventDate(SetSimulationEventDateContract contract);

    Task SetMessageDate(SetSimulationMessageDateContract contract);

    Task SetInformationDate(SetSimulationInformationDateContract contract);
}
