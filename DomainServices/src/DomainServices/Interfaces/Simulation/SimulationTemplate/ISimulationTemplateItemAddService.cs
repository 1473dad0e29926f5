/*
 * Adds information, message or event items from add contracts and returns the same per-kind result
 * contract types as ISimulationSchedulerService.
 */
using DomainServices.Contracts.Simulation.SimulationTemplate.Add;
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

public interface ISimulationTemplateItemAddService
{
    Task<SetSimulationInformationDateResultContract> AddInformation(AddSimulationInformationContract contract);

    Task<SetSimulationMessageDateResultContract> AddMessage(AddSimulationMessageContract contract);

    Task<SetSimulationEventDateResultContract> AddEvent(AddSimulationEventContract contract);
}
