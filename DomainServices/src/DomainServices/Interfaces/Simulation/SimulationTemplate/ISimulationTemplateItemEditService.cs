/*
 * Updates information, message or event items from edit contracts, returning per-kind date result
 * contracts, the same types ISimulationTemplateItemAddService returns for adds.
 */
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Contracts.Simulation.SimulationTemplate.Edit;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

public interface ISimulationTemplateItemEditService
{
    Task<SetSimulationInformationDateResultContract> UpdateInformation(
        EditSimulationItemInformationContract contract);

    Task<SetSimulationMessageDateResultContract> UpdateMessage(
        EditSimulationItemMessageContract contract);

    Task<SetSimulationEventDateResultContract> UpdateEvent(
        EditSimulationItemEventContract contract);
}
