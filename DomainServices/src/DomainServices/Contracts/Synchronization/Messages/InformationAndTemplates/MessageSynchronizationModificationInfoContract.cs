/*
 * Records that an entity was updated, as its id, modification time, full type name and an Order
 * position. It does not derive from the creation record; its CreateTemplate gives a template with
 * an IsProcessed flag and a copy of Order.
 */
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;

namespace DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;

internal  class MessageSynchronizationModificationInfoContract : IMessageSynchronizationContextBaseInfoContract
{
    public Guid EntityId { get; set; }
    public DateTime DateModified { get; set; }
    public string TypeOfUpdatedEntity { get; set; }

    public int Order { get; set; }

    public string Kind { get; } = "MessageSynchronizationModificationInfoContract";

    public MessageSynchronizationModificationInfoContract(Guid entityId, DateTime dateModified, Type typeOfUpdatedEntity, int order)
    {
        EntityId = entityId;
        DateModified = dateModified;
        // A null type throws here, since FullName is read without a check.
        TypeOfUpdatedEntity = typeOfUpdatedEntity.FullName;
        Order = order;
    }

    /// <summary>
    /// Leaves every property at its default, with Order 0 and the type name null.
    /// </summary>
    public MessageSynchronizationModificationInfoContract() { }
    public IMessageSynchronizationContextBaseInfoTemplateContract CreateTemplate()
    {
        return new MessageSynchronizationModificationInfoTemplateContract(this);
    }
}
internal class MessageSynchronizationModificationInfoTemplateContract : IMessageSynchronizationContextBaseInfoTemplateContract
{
    public MessageSynchronizationModificationInfoContract InfoContract { get; set; }
    public bool IsProcessed { get; set; }
    public int Order { get; private set; }

    /// <summary>
    /// Read from TypeOfUpdatedEntity on every access, so a null InfoContract makes this throw.
    /// </summary>
    public string TypeOfEntity => InfoContract.TypeOfUpdatedEntity;

    public MessageSynchronizationModificationInfoTemplateContract(MessageSynchronizationModificationInfoContract infoContract)
    {
        InfoContract = infoContract;
        Order = infoContract.Order;
    }
}
