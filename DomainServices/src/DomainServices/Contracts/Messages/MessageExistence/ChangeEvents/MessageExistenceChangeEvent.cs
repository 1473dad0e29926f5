/*
 * Defines an update change event that wraps one message existence result; the constructor sets
 * ActionType to Update.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;

namespace DomainServices.Contracts.Messages.MessageExistence.ChangeEvents;

public class MessageExistenceChangeEvent:ChangeEventBase
{
    public MessageExistenceContract Result { get; set; }

    public MessageExistenceChangeEvent()
    {
        ActionType = ActionTypeEnum.Update;
    }
}
