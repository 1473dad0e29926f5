/*
 * A template tied to an entity type name and an order, with a settable IsProcessed flag.
 */
namespace DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;

public interface IMessageSynchronizationContextBaseInfoTemplateContract
{
    string TypeOfEntity { get; }
    int Order { get; }
    bool IsProcessed { get; set; }
}
