/*
 * Sets the change request text of one storybook item, found by id and item type.
 */
using System;
using Common.Enums;

namespace DomainServices.Contracts.Simulation;

public class UpdateStorybookItemChangeRequestContract
{
    public Guid Id { get; set; }
    public SimulationItemTypeEnum Type { get; set; }
    public string? ChangeRequest { get; set; }
}
