/*
 * Shared base of storybook entries: id, colour, title, change request, order and date.
 */
using System;
using Common.Enums;
using DomainServices.Interfaces.Simulation;

namespace DomainServices.Contracts.Simulation;

public abstract class StorybookItemContract : IStorybookItemContract
{
    public Guid Id { get; set; }
    /// <summary>
    /// Fixed at Unknown. Derived entries hide it with new instead of overriding it, so the value
    /// seen depends on the reference type.
    /// </summary>
    public SimulationItemTypeEnum Type => SimulationItemTypeEnum.Unknown;
    public SimulationItemColorEnumContract? Color { get; set; }
    public string? Title { get; set; }
    public string? ChangeRequest { get; set; }
    public int Order { get; set; }
    public DateTime? Date { get; set; }
}
