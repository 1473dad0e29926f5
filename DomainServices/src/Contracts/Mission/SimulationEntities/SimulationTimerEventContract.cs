/*
 * Names a mission and the point in time of a simulation timer event.
 */
namespace Contracts.Mission.SimulationEntities;

using System;

public class SimulationTimerEventContract
{
    public Guid MissionId { get; set; }
    public DateTime TimerEventDateTime { get; set; }
}
