/*
 * Defines an update change event carrying per-role message existence results for external messages
 * without a mission; Result is null until it is set.
 */
using System.Collections.Generic;
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;

namespace DomainServices.Contracts.Messages.MessageExistence.ChangeEvents;

public class ExternalMessageWithoutMissionExistenceChangeEvent:ChangeEventBase
{
    public List<MessageExistenceForRoleContract> Result { get; set; }

    public ExternalMessageWithoutMissionExistenceChangeEvent()
    {
        ActionType = ActionTypeEnum.Update;
    }
}
