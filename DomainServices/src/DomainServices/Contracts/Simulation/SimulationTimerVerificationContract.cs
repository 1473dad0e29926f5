/*
 * Mission id and elapsed tick count, with no constructor, so binding can fill it.
 */
using System;

namespace DomainServices.Contracts.Simulation;

public class SimulationTimerVerificationContract
{
    public Guid MissionId { get; set; }
    public long ElapsedTimeTicks { get; set; }
}
