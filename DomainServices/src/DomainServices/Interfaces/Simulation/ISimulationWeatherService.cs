/*
 * Declares asynchronous simulation weather operations: read, add-or-update from a contract, delete
 * by mission id, and a change request sent to the template.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation;

namespace DomainServices.Interfaces.Simulation;

public interface ISimulationWeatherService
{
    Task<OperationResultContract> Delete(Guid missionId);

    Task<SimulationWeatherContract> Get();

    Task<OperationResultContract> AddOrUpdate(SimulationWeatherContract contract);

    Task SendChangeRequestToTemplate(Guid missionId, string userName);
}
