/*
 * One day of a simulation template: its index, its date and whether it is selected.
 */
using System;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class GetSimulationTemplateDayContract
{
    public int Index { get; set; }
    public DateTime Date { get; set; }
    public bool IsSelected { get; set; }
}
