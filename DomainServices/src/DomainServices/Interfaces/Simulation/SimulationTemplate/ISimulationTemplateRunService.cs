using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation.SimulationTemplate;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

/// <summary>
/// Starts an exercise from template id and returns the new record's result.
/// </summary>
public interface ISimulationTemplateRunService
{
    Task<AddOperationResultContract> Run(Guid id, RunSimulationContract runSimulationContract);

    Task<RunSimulationContract> GetSimulationRunInformation(Guid id);
}
