/*
 * Contract of bool predicates on message categories, processing statuses and transitions, and on
 * whether a MessageDto may be processed or completed.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Messages.Querying;

namespace DomainServices.Interfaces.Messages.Internal;

public interface IMessageProcessingValidatorSubservice
{
    bool IsMessageCategoryValid(MessageCategoryEnum category);
    /// <summary>
    /// Whether a status is defined is a separate check from whether it is a valid source or target.
    /// </summary>
    bool IsStatusDefined(MessageProcessingStatusEnum status);
    bool IsSourceStatusValid(MessageProcessingStatusEnum status);
    bool IsTargetStatusValid(MessageProcessingStatusEnum status);
    bool IsStatusTransitionValid(MessageProcessingStatusEnum sourceStatus, MessageProcessingStatusEnum targetStatus);
    /// <summary>
    /// Takes the same quality-manager and incoming-mail-monitoring flags as CanProcess below.
    /// </summary>
    bool CanComplete(MessageDto message, bool isQualityManager, bool isIncomingMailMonitoring);
    bool CanProcess(MessageDto message, bool isQualityManager, bool isIncomingMailMonitoring);
}
