using Common.Enums;
using DomainServices.Contracts.Simulation;

namespace DomainServices.Interfaces.Simulation;

/// <summary>
/// Any item that can be inserted into simulation storybook must implement this interface.
/// </summary>
public interface IStorybookItemContract
{
    Guid Id { get; set; }

    /// <summary>
    /// Read-only, so an item's kind cannot change after it is created.
    /// </summary>
    SimulationItemTypeEnum Type { get; }

    SimulationItemColorEnumContract Color { get; set; }

    string? Title { get; set; }

    string ChangeRequest { get; set; }

    /// <summary>
    /// Sets where the item sits in the storybook list.
    /// </summary>
    int Order { get; set; }

    DateTime? Date { get; set; }
}
