/*
 * Asynchronously deletes one simulation template item described by a contract, returning an
 * operation result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation.SimulationTemplate.Delete;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

public interface ISimulationTemplateItemDeleteService
{
    Task<OperationResultContract> DeleteSimulationTemplateItem(DeleteSimulationTemplateItemContract contract);
}
