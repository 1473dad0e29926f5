/*
 * Declares asynchronous control of a simulation clock, reading, jumping, pausing and starting it,
 * and computing a resource date for a mission from training and template flags.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Simulation;

namespace DomainServices.Interfaces.Simulation;
using Mission = DomainModel.Entitites.Mission;

public interface ISimulationTimerService
{
    Task<SimulationTimerStateContract> GetTimerState();

    Task<SimulationTimerStateContract> TryGetTimerState(Guid missionId);

    Task<SimulationTimerVerificationContract> GetCurrentTicksForVerification();

    /// <summary>
    /// On JumpTo, Pause and Start the missionId defaults to null, and Pause and Start also accept a
    /// null date; only TryGetTimerState requires a mission id.
    /// </summary>
    Task<OperationResultContract> JumpTo(DateTime newDateTime, Guid? missionId = null);

    Task<OperationResultContract> Pause(DateTime? pauseDateTime = null, Guid? missionId = null);

    Task<OperationResultContract> Start(DateTime? startDateTime = null, Guid? missionId = null);

    Task<DateTime?> SetResourceDateTimeForSimulation(
        Mission mission,
        bool isTrainingOrSimulation,
        bool isSimulationTemplate);
}
