/*
 * Reads simulation details by search contract and saves or duplicates them; SaveSimulationDetails
 * takes a nullable id, Duplicate a required one, and both writes return an add-operation result.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation;
using DomainServices.Contracts.Simulation.SimulationTemplate;

namespace DomainServices.Interfaces.Simulation.SimulationTemplate;

public interface ISimulationTemplateDetailsService
{
    Task<GetSimulationDetailsContract> GetSimulationDetails(
        GetSimulationDetailsSearchContract simulationDetailsSearchContract);

    Task<AddOperationResultContract> SaveSimulationDetails(
        Guid? id,
        SimulationDetailsContract simulationDetailsContract);

    Task<AddOperationResultContract> Duplicate(Guid id, SimulationDetailsContract simulationDetailsContract);
}
