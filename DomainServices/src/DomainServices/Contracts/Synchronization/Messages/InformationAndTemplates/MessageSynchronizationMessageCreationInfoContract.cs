/*
 * Creation record for a Message: it fixes the entity type to Message and adds when the message was
 * sent and by which transport way, both optional.
 */
using System.Xml.Serialization;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using MediatR;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;

namespace DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;

internal class MessageSynchronizationMessageCreationInfoContract : MessageSynchronizationCreationInfoContract, IMessageSynchronizationContextBaseInfoContract
{
    public DateTime? DateSent { get; set; }
    public MessageTransportWayEnum? TransportWay { get; set; }
    /// <summary>
    /// Hides the base Kind, so code holding this object as the base class reads the base string.
    /// </summary>
    public string Kind { get; } = "MessageSynchronizationMessageCreationInfoContract";

    public MessageSynchronizationMessageCreationInfoContract(Guid entityId,
        DateTime dateCreated,
        DateTime? dateSent,
        MessageTransportWayEnum? transportWay,
        int order) :
        base(entityId, dateCreated, typeof(Message), order)
    {
        DateSent = dateSent;
        TransportWay = transportWay;
    }

    public MessageSynchronizationMessageCreationInfoContract() { }
    /// <summary>
    /// Declared with new, not override: called through a base-class variable, the base method runs
    /// and returns the base template type. Because this class lists the interface again, a call
    /// through the interface runs this method.
    /// </summary>
    public new IMessageSynchronizationContextBaseInfoTemplateContract CreateTemplate()
    {
        return new MessageSynchronizationMessageCreationInfoTemplateContract(this);
    }

}

/// <summary>
/// Template for a message creation record; Order is copied once at construction and TypeOfEntity is
/// read through InfoContract on every access.
/// </summary>
internal class MessageSynchronizationMessageCreationInfoTemplateContract : IMessageSynchronizationContextBaseInfoTemplateContract
{
    public MessageSynchronizationMessageCreationInfoContract InfoContract { get; set; }
    public bool IsProcessed { get; set; }
    public int Order { get; private set; }
    public string TypeOfEntity => InfoContract.TypeOfCreatedEntity;
    public MessageSynchronizationMessageCreationInfoTemplateContract(MessageSynchronizationMessageCreationInfoContract infoContract)
    {
        InfoContract = infoContract;
        Order = infoContract.Order;
    }
}
