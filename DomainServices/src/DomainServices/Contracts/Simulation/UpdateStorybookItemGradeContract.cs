/*
 * Sets the grade of one storybook message by id, and the grade is not nullable.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation;

public class UpdateStorybookItemGradeContract
{
    public Guid Id { get; set; }
    public SimulationMessageGradeEnum Grade { get; set; }
}
