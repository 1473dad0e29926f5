/*
 * Asynchronously validates simulation details for the template with the given id.
 */
using DomainServices.Contracts.Simulation;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

public interface ISimulationTemplateValidationService
{
    Task ValidateSimulationTemplate(SimulationDetailsContract simulationDetailsContract, Guid id);
}
