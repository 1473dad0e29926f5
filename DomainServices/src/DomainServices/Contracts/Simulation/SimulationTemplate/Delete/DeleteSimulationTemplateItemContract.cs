/*
 * Identifies one template item to delete by its id, its owning template and its item type.
 */
using System;
using Common.Enums;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Delete;

public class DeleteSimulationTemplateItemContract
{
    public Guid Id { get; set; }
    public Guid SimulationTemplateId { get; set; }
    public SimulationItemTypeEnum Type { get; set; }
}
