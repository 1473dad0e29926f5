/*
 * Timer state of one mission's simulation: whether it is started and its elapsed tick count, with
 * all three values supplied at construction.
 */
using System;

namespace DomainServices.Contracts.Simulation;

public class SimulationTimerStateContract
{
    public Guid MissionId { get; set; }
    public bool IsStarted { get; set; }
    public long ElapsedTimeTicks { get; set; }

    public SimulationTimerStateContract(Guid missionId, bool isStarted, long elapsedTimeTicks)
    {
        MissionId = missionId;
        IsStarted = isStarted;
        ElapsedTimeTicks = elapsedTimeTicks;
    }
}
