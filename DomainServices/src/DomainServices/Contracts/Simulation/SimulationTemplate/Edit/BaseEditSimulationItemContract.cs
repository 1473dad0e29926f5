/*
 * Fields shared by template item edits: item id, item type, optional colour, change request text
 * and owning template id. The message, event and information edit contracts derive from it.
 */
using System;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Simulation.SimulationTemplate.Edit;

public abstract class BaseEditSimulationItemContract
{
    public Guid Id { get; set; }
    public SimulationItemTypeEnum Type { get; set; }
    public SimulationItemColorEnum? Color { get; set; }
    public string? ChangeRequest { get; set; }
    public Guid SimulationTemplateId { get; set; }
}
