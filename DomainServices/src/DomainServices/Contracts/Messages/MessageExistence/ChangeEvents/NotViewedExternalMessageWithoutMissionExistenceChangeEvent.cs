/*
 * Defines an update change event carrying per-role existence results for not viewed external
 * messages without a mission, in the same shape as the external message event.
 */
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;

namespace DomainServices.Contracts.Messages.MessageExistence.ChangeEvents;

public class NotViewedExternalMessageWithoutMissionExistenceChangeEvent:ChangeEventBase
{
    public List<MessageExistenceForRoleContract> Result { get; set; }

    public NotViewedExternalMessageWithoutMissionExistenceChangeEvent()
    {
        ActionType = ActionTypeEnum.Update;
    }
}
