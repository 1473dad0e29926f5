/*
 * Sets the colour of one storybook item, found by id and item type; a null Color is allowed.
 */
using System;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class UpdateStorybookItemColorContract
{
    public Guid Id { get; set; }
    public SimulationItemTypeEnum Type { get; set; }
    public SimulationItemColorEnum? Color { get; set; }
}
