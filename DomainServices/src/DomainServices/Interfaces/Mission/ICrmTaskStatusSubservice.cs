/*
 * Derives a task processing status synchronously from a set of message statuses. Changes are then
 * applied asynchronously, either to the task itself or to one of its messages.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Crm;
using DomainModel.Entitites.Messages;

namespace DomainServices.Interfaces.Mission;

public interface ICrmTaskStatusSubservice
{
    MessageProcessingStatusEnum CalculateTaskProcessingStatus(IEnumerable<MessageStatusEnum> messageStatuses);

    Task ChangeTaskProcessingStatus(CrmTask crmTask, MessageProcessingStatusEnum messageProcessingStatus);

    Task ChangeTaskMessageProcessingStatus(CrmTask crmTask, Message message, MessageProcessingStatusEnum messageProcessingStatus);
}
