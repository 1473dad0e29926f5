/*
 * Storybook event entry: numbers, joker flag, start and end dates, duration in minutes, expected
 * reaction and timeline visibility.
 */
using System;
using Common.Enums;

namespace DomainServices.Contracts.Simulation;

public class StorybookEventContract : StorybookItemContract
{
    /// <summary>
    /// Hides the base Type with new, so only a reference of this type reads Event; a
    /// StorybookItemContract reference still reads Unknown.
    /// </summary>
    public new SimulationItemTypeEnum Type => SimulationItemTypeEnum.Event;
    public string? LocalNumber { get; set; }
    public string? GlobalNumber { get; set; }
    public bool IsJoker { get; set; }
    public DateTime? EventStartDate { get; set; }
    public DateTime? EventEndDate { get; set; }
    public double? EventDurationInMinutes { get; set; }
    public string? ExpectedReaction { get; set; }
    public bool IsVisibleInTimeline { get; set; }
}
