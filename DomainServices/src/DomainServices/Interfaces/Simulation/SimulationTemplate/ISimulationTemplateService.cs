using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

/// <summary>
/// Loads a template for display and its basic information.
/// </summary>
public interface ISimulationTemplateService
{
    Task<GetSimulationTemplateContract> GetSimulationTemplate(GetSimulationTemplateSearchContract searchContract);

    Task<SimulationBasicContract> GetSimulationBasicContract(Guid id);
}
