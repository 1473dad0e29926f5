/*
 * Validates event, message and information dates from one contract each, returning a list of
 * result contracts, so one request can yield several results.
 */
using DomainServices.Contracts.Simulation.Scheduler;

namespace DomainServices.Interfaces.Simulation.Scheduler;

public interface ISimulationSchedulerValidationService
{
    Task<List<ValidateSimulationEventDateResultContract>> ValidateEvent(ValidateSimulationEventDateContract contract);

    Task<List<ValidateSimulationMessageDateResultContract>> ValidateMessage(
        ValidateSimulationMessageDateContract contract);

    Task<List<ValidateSimulationInformationDateResultContract>> ValidateInformation(
        ValidateSimulationInformationDateContract contract);
}
