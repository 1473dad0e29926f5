/*
 * Basic simulation record: the id of the user who created it and whether it is a template.
 */
using System;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class SimulationBasicContract
{
    public Guid CreatorUserId { get; set; }
    public bool IsTemplate { get; set; }
}
