/*
 * Sets the simulation status of one storybook message, found by id.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class UpdateStorybookMessageStatusContract
{
    public Guid Id { get; set; }
    public SimulationMessageStatusEnum Status { get; set; }
}
