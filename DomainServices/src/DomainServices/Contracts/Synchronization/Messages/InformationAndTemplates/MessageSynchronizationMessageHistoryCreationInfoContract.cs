/*
 * Creation record for a MessageHistory entry: it fixes the entity type to MessageHistory and adds
 * an optional role id.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;
using System.Xml.Serialization;

namespace DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;

internal class MessageSynchronizationMessageHistoryCreationInfoContract : MessageSynchronizationCreationInfoContract, IMessageSynchronizationContextBaseInfoContract
{
    public Guid? RoleId { get; set; }

    /// <summary>
    /// Hides the base Kind, so a base-class reference reads the base string.
    /// </summary>
    public string Kind { get; } = "MessageSynchronizationMessageHistoryCreationInfoContract";

    /// <summary>
    /// Parameter order here puts roleId second, before dateCreated, unlike the other creation
    /// records.
    /// </summary>
    public MessageSynchronizationMessageHistoryCreationInfoContract(Guid entityId, Guid? roleId, DateTime dateCreated, int order) :
        base(entityId, dateCreated, typeof(MessageHistory), order)
    {
        RoleId = roleId;
    }

    public MessageSynchronizationMessageHistoryCreationInfoContract() { }
    /// <summary>
    /// Declared with new: a base-class call returns the base template, while a call through the
    /// re-listed interface returns this template.
    /// </summary>
    public new IMessageSynchronizationContextBaseInfoTemplateContract CreateTemplate()
    {
        return new MessageSynchronizationMessageHistoryCreationInfoTemplateContract(this);
    }

}

/// <summary>
/// Template for a history creation record; Order is fixed at construction and TypeOfEntity follows
/// InfoContract on each read.
/// </summary>
internal class MessageSynchronizationMessageHistoryCreationInfoTemplateContract : IMessageSynchronizationContextBaseInfoTemplateContract
{
    public MessageSynchronizationMessageHistoryCreationInfoContract InfoContract { get; set; }
    public bool IsProcessed { get; set; }
    public int Order { get; private set; }
    public string TypeOfEntity => InfoContract.TypeOfCreatedEntity;
    public MessageSynchronizationMessageHistoryCreationInfoTemplateContract(MessageSynchronizationMessageHistoryCreationInfoContract infoContract)
    {
        InfoContract = infoContract;
        Order = infoContract.Order;
    }
}
