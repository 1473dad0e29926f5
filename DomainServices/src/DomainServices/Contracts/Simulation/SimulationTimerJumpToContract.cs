/*
 * Carries a new simulation date and time, supplied at construction.
 */
using System;

namespace DomainServices.Contracts.Simulation;

public class SimulationTimerJumpToContract
{
    public DateTime NewSimulationDateTime { get; set; }

    public SimulationTimerJumpToContract(DateTime newSimulationDateTime)
    {
        NewSimulationDateTime = newSimulationDateTime;
    }
}
