/*
 * Search for items in one template, optionally narrowed by a selected date and a search text.
 */
using System;

namespace DomainServices.Contracts.Simulation.SimulationTemplate;

public class GetSimulationTemplateSearchContract
{
    public Guid SimulationTemplateId { get; set; }
    public DateTime? SelectedDate { get; set; }
    public string? SearchText { get; set; }
}
