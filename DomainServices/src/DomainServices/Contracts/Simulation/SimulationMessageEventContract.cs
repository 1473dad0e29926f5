/*
 * Event summary: id, an optional title, an optional date range, and the timeline and joker flags.
 */
using System;

namespace DomainServices.Contracts.Simulation;

public class SimulationMessageEventContract
{
    public Guid Id { get; set; }
    public string? Title { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public bool ShowInTimeline { get; set; }
    public bool IsJoker { get; set; }
}
