/*
 * Message type option for simulation pickers, built either empty or from a MessageType entity.
 */
using System;
using Common.Enums;
using DomainModel.Entitites.Messages;

namespace DomainServices.Contracts.Simulation;

public class SimulationMessageTypeContract
{
    public Guid Id { get; set; }
    public string Name { get; set; } = null!;
    public string? TranslationKey { get; set; }
    public string? CssClassName { get; set; }
    public SimulationItemTypeEnum SimulationItemType { get; set; }

    public SimulationMessageTypeContract()
    {
    }

    /// <summary>
    /// Copies only Id and Name, so TranslationKey and CssClassName stay null, and the item type is
    /// fixed to Message for every type built this way.
    /// </summary>
    public SimulationMessageTypeContract(MessageType messageType)
    {
        Id = messageType.Id;
        Name = messageType.Name;
        SimulationItemType = SimulationItemTypeEnum.Message;
    }
}
