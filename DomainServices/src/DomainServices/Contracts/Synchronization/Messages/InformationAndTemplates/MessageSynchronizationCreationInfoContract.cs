/*
 * Records that an entity was created, as its id, creation time, full type name and an Order
 * position. CreateTemplate wraps the record in a template that adds an IsProcessed flag and copies
 * Order. The entity type is stored as a string, so the record holds no Type object.
 */
using System.Xml.Serialization;
using DomainModel.Entitites.Messages;
using Microsoft.AspNetCore.Http.Features;
using DomainServices.Interfaces.Synchronization.Messages;
using System.Reflection.Metadata;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;

namespace DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;

internal class MessageSynchronizationCreationInfoContract : IMessageSynchronizationContextBaseInfoContract
{
    public Guid EntityId { get; set; }
    public DateTime DateCreated { get; set; }
    public string TypeOfCreatedEntity { get; set; }

    public int Order { get; set; }

    public string Kind { get; } = "MessageSynchronizationCreationInfoContract";

    public MessageSynchronizationCreationInfoContract(Guid entityId, DateTime dateCreated, Type typeOfCreatedEntity, int order)
    {
        EntityId = entityId;
        DateCreated = dateCreated;
        // A null type throws here, since FullName is read without a check.
        TypeOfCreatedEntity = typeOfCreatedEntity.FullName;
        Order = order;
    }

    /// <summary>
    /// Leaves every property at its default, with Order 0 and the type name null.
    /// </summary>
    public MessageSynchronizationCreationInfoContract() { }
    public IMessageSynchronizationContextBaseInfoTemplateContract CreateTemplate()
    {
        return new MessageSynchronizationCreationInfoTemplateContract(this);
    }
}

internal class MessageSynchronizationCreationInfoTemplateContract : IMessageSynchronizationContextBaseInfoTemplateContract
{
    /// <summary>
    /// Template around one creation record; Order is copied once in the constructor, so a later
    /// change to InfoContract.Order is not reflected, while TypeOfEntity is read live and throws if
    /// InfoContract is null.
    /// </summary>
    public MessageSynchronizationCreationInfoContract InfoContract { get; set; }
    public bool IsProcessed { get; set; }
    public int Order { get; private set; }
    public string TypeOfEntity => InfoContract.TypeOfCreatedEntity;
    public MessageSynchronizationCreationInfoTemplateContract(MessageSynchronizationCreationInfoContract infoContract)
    {
        InfoContract = infoContract;
        Order = infoContract.Order;
    }
}
