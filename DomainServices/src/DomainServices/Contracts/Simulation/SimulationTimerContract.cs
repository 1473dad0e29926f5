/*
 * Timer update for one mission's simulation, giving its elapsed time as a long tick count supplied
 * at construction.
 */
using System;

namespace DomainServices.Contracts.Simulation;

public class SimulationTimerContract
{
    public Guid MissionId { get; set; }
    public long ElapsedTimeTicks { get; set; }

    public SimulationTimerContract(Guid missionId, long elapsedTimeTicks)
    {
        MissionId = missionId;
        ElapsedTimeTicks = elapsedTimeTicks;
    }
}
