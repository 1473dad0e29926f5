/*
 * Query for simulation details by an optional mission id, with a duplication flag.
 */
using System;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class GetSimulationDetailsSearchContract
{
    public Guid? MissionId { get; set; }
    public bool Duplication { get; set; }
}
