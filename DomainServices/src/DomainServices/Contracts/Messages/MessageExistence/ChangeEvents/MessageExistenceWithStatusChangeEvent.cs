using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;

namespace DomainServices.Contracts.Messages.MessageExistence.ChangeEvents;

/// <summary>
/// Change event for entire <see cref="MessageExistenceWithStatusContract"/> object returned by GetMessageExistenceWithStatuses
/// </summary>
public class MessageExistenceWithStatusChangeEvent:ChangeEventBase
{
    /// <summary>
    /// Carries the whole status object so clients replace all lists at once instead of patching
    /// them.
    /// </summary>
    public MessageExistenceWithStatusContract Result { get; set; }

    public MessageExistenceWithStatusChangeEvent()
    {
        ActionType = ActionTypeEnum.Update;
    }
}
