/*
 * Derives a CRM task's processing status from the statuses of its messages and pushes status
 * changes back onto those messages. CalculateTaskProcessingStatus reduces a set of message
 * statuses to one task status. ChangeTaskProcessingStatus applies a task status to every eligible
 * message. ChangeTaskMessageProcessingStatus changes one message, but completes the whole task
 * when that message is the last active one. Each message rewritten by the task-wide setters gets a
 * history entry and a change event queued on the shared operation context, both tied to an
 * operating user fetched once per call. Canceled messages are never rewritten by any of these
 * paths.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Crm;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Mission;

namespace DomainServices.Services.MissionServices;

internal class CrmTaskStatusSubservice : ICrmTaskStatusSubservice
{
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IMessageDateTimeProvider messageDateTimeProvider;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

    /// <summary>
    /// Open and InProcess count as active. A task with no active message is treated as finished,
    /// and both change methods then do nothing.
    /// </summary>
    public static readonly HashSet<MessageStatusEnum> ActiveMessageStatuses = new()
    {
        MessageStatusEnum.Open,
        MessageStatusEnum.InProcess
    };
    /// <summary>
    /// Every check pairs this set with the negated active set, so in effect any status outside
    /// ActiveMessageStatuses, Canceled included, counts as finished.
    /// </summary>
    public static readonly HashSet<MessageStatusEnum> CompletedMessageStatuses = new()
    {
        MessageStatusEnum.Completed
    };

    public CrmTaskStatusSubservice(
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IMessageOperationContext messageOperationContext,
        IMessageDateTimeProvider messageDateTimeProvider,
        IMessageOperatingUserProvider messageOperatingUserProvider)
    {
        this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
        this.messageOperationContext = messageOperationContext;
        this.messageDateTimeProvider = messageDateTimeProvider;
        this.messageOperatingUserProvider = messageOperatingUserProvider;
    }

    /// <summary>
    /// Checks run in order and the first match wins: Completed, then InProcess, then Canceled, and
    /// Open otherwise.
    /// </summary>
    public MessageProcessingStatusEnum CalculateTaskProcessingStatus(IEnumerable<MessageStatusEnum> messageStatuses)
    {
        if (messageStatuses is null)
        {
            throw new ArgumentNullException(nameof(messageStatuses));
        }
        else if (messageStatuses.All(s => CompletedMessageStatuses.Contains(s) || !ActiveMessageStatuses.Contains(s))
            && !(messageStatuses.Any() && messageStatuses.All(s => s == MessageStatusEnum.Canceled)))
        {
            // Reached when no status is Open or InProcess and the statuses are not all Canceled,
            // e.g. {Completed, Canceled}. An empty sequence also lands here, because All is true
            // and Any is false.
            return MessageProcessingStatusEnum.Completed;
        }
        else if (messageStatuses.Any(s => s == MessageStatusEnum.InProcess))
        {
            // Any InProcess message outranks Open ones, e.g. {Open, InProcess} gives InProcess.
            return MessageProcessingStatusEnum.InProcess;
        }
        else if (messageStatuses.All(s => s == MessageStatusEnum.Canceled))
        {
            // Only a non-empty, all-Canceled sequence reaches this, since the empty case already
            // returned Completed.
            return MessageProcessingStatusEnum.Canceled;
        }

        // The remaining cases have an Open message and no InProcess one, e.g. {Open, Canceled}.
        return MessageProcessingStatusEnum.Open;
    }

    /// <summary>
    /// Acts only while at least one message is Open or InProcess, so a task with no messages, or
    /// with only Completed or Canceled ones, is left untouched. Status values outside the four
    /// cases are ignored.
    /// </summary>
    public async Task ChangeTaskProcessingStatus(CrmTask crmTask, MessageProcessingStatusEnum messageProcessingStatus)
    {
        if (crmTask is null)
        {
            throw new ArgumentNullException(nameof(crmTask));
        }
        else if (!crmTask.Messages.All(m => CompletedMessageStatuses.Contains(m.Status) || !ActiveMessageStatuses.Contains(m.Status)))
        {
            // Fetched once and shared by every history entry the chosen setter writes.
            var messageOperatingUser = await messageOperatingUserProvider.Get();

            switch (messageProcessingStatus)
            {
                case MessageProcessingStatusEnum.Completed:
                    await SetTaskToCompleted(crmTask, messageOperatingUser);
                    break;

                case MessageProcessingStatusEnum.InProcess:
                    await SetTaskToInProcess(crmTask, messageOperatingUser);
                    break;

                case MessageProcessingStatusEnum.Open:
                    await SetTaskToOpen(crmTask, messageOperatingUser);
                    break;

                case MessageProcessingStatusEnum.Canceled:
                    await SetTaskMessagesToCanceled(crmTask, messageOperatingUser);
                    break;
            }
        }
    }

    /// <summary>
    /// Every message that is neither Open nor Canceled is reopened, so Completed messages also go
    /// back to Open.
    /// </summary>
    private async Task SetTaskToOpen(CrmTask crmTask, MessageOperatingUserContract messageOperatingUser)
    {
        // check if task can be move back to open - if any message is not Open - set to Open
        var messagesToUpdate = crmTask.Messages
            .Where(m => m.Status != MessageStatusEnum.Open)
            .Where(m => m.Status != MessageStatusEnum.Canceled);

        foreach (var messageToUpdate in messagesToUpdate)
        {
            messageToUpdate.Status = MessageStatusEnum.Open;
            // Written after the status is set, so the history entry records the new status.
            await messageHistoryAddingSubservice.Add(messageToUpdate.Id, messageToUpdate.Status, messageToUpdate.ViewStatus, messageOperatingUser);
            // The event is queued on the shared operation context, not sent here. All four setters
            // queue the same content-update event shape.
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageToUpdate.Id,
                messageToUpdate.MissionId,
                messageToUpdate.RelatedMissionId,
                messageToUpdate.SiteId,
                ActionTypeEnum.Update,
                MessageChangeTypeEnum.Content));
        }
    }

    /// <summary>
    /// Follows the SetTaskToOpen pattern: every non-Canceled message not already InProcess,
    /// Completed ones included, becomes InProcess.
    /// </summary>
    private async Task SetTaskToInProcess(CrmTask crmTask, MessageOperatingUserContract messageOperatingUser)
    {
        var messagesToUpdate = crmTask.Messages
            .Where(m => m.Status != MessageStatusEnum.InProcess)
            .Where(m => m.Status != MessageStatusEnum.Canceled);

        foreach (var messageToUpdate in messagesToUpdate)
        {
            messageToUpdate.Status = MessageStatusEnum.InProcess;
            await messageHistoryAddingSubservice.Add(messageToUpdate.Id, messageToUpdate.Status, messageToUpdate.ViewStatus, messageOperatingUser);
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageToUpdate.Id,
                messageToUpdate.MissionId,
                messageToUpdate.RelatedMissionId,
                messageToUpdate.SiteId,
                ActionTypeEnum.Update,
                MessageChangeTypeEnum.Content));
        }
    }

    private async Task SetTaskToCompleted(CrmTask crmTask, MessageOperatingUserContract messageOperatingUser)
    {
        // check if task can be move to completed - if any message is not completed - set to completed
        var messagesToUpdate = crmTask.Messages
            .Where(m => m.Status != MessageStatusEnum.Completed)
            .Where(m => m.Status != MessageStatusEnum.Canceled);

        foreach (var messageToUpdate in messagesToUpdate)
        {
            messageToUpdate.Status = MessageStatusEnum.Completed;
            // The completion time is computed per message from its MissionId.
            messageToUpdate.DateCompleted = await messageDateTimeProvider.GetCalculatedUtcNow(messageToUpdate.MissionId);

            await messageHistoryAddingSubservice.Add(messageToUpdate.Id, messageToUpdate.Status, messageToUpdate.ViewStatus, messageOperatingUser);
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageToUpdate.Id,
                messageToUpdate.MissionId,
                messageToUpdate.RelatedMissionId,
                messageToUpdate.SiteId,
                ActionTypeEnum.Update,
                MessageChangeTypeEnum.Content));
        }
    }

    /// <summary>
    /// Unlike the other setters, this one also skips Completed messages, so canceling a task keeps
    /// its finished messages as they are.
    /// </summary>
    private async Task SetTaskMessagesToCanceled(CrmTask crmTask, MessageOperatingUserContract messageOperatingUser)
    {
        var messagesToUpdate = crmTask.Messages
            .Where(m => m.Status != MessageStatusEnum.Completed)
            .Where(m => m.Status != MessageStatusEnum.Canceled);

        foreach (var messageToUpdate in messagesToUpdate)
        {
            messageToUpdate.Status = MessageStatusEnum.Canceled;
            // Canceled messages get a DateCompleted the same way completed ones do.
            messageToUpdate.DateCompleted = await messageDateTimeProvider.GetCalculatedUtcNow(messageToUpdate.MissionId);

            await messageHistoryAddingSubservice.Add(messageToUpdate.Id, messageToUpdate.Status, messageToUpdate.ViewStatus, messageOperatingUser);
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageToUpdate.Id,
                messageToUpdate.MissionId,
                messageToUpdate.RelatedMissionId,
                messageToUpdate.SiteId,
                ActionTypeEnum.Update,
                MessageChangeTypeEnum.Content));
        }
    }

    public async Task ChangeTaskMessageProcessingStatus(CrmTask crmTask, Message message, MessageProcessingStatusEnum messageProcessingStatus)
    {
        if (crmTask is null)
        {
            throw new ArgumentNullException(nameof(crmTask));
        }
        else if (message is null)
        {
            throw new ArgumentNullException(nameof(message));
        }
        else if (!crmTask.Messages.Contains(message))
        {
            throw new ArgumentException("Message must be a message related to CRM task.", nameof(message));
        }
        else
        {
            // True only when the target message is not Canceled and the task still has an Open or
            // InProcess message. Otherwise the call changes nothing.
            var taskIsActive =
                message.Status != MessageStatusEnum.Canceled
                && !crmTask.Messages.All(m => CompletedMessageStatuses.Contains(m.Status) || !ActiveMessageStatuses.Contains(m.Status));

            // CompleteTaskIfNeeded runs first. When it completes the whole task, it returns true
            // and the direct assignment below is skipped.
            if (taskIsActive && !await CompleteTaskIfNeeded(crmTask, message, messageProcessingStatus))
            {
                // The cast maps by underlying numeric value, so the two enums must keep matching
                // values. This path writes no history entry and queues no event.
                message.Status = (MessageStatusEnum)messageProcessingStatus;
            }
        }
    }

    /// <summary>
    /// Returns true only after completing the whole task, which happens when the requested status
    /// is Completed and the given message is the only Open or InProcess one. Example: A Open, B
    /// Completed, C Canceled. Completing A gives ids [A], so the task path completes A and leaves B
    /// and C alone. With A and D both Open the count is 2, so this returns false and the caller
    /// sets A alone.
    /// </summary>
    private async Task<bool> CompleteTaskIfNeeded(CrmTask crmTask, Message message, MessageProcessingStatusEnum messageProcessingStatus)
    {
        if (messageProcessingStatus != MessageProcessingStatusEnum.Completed)
        {
            return false;
        }

        // The Canceled filter removes nothing, because the active filter already drops Canceled
        // messages.
        var completableMessagesIds = crmTask.Messages
                .Where(m => m.Status != MessageStatusEnum.Canceled)
                .Where(m => ActiveMessageStatuses.Contains(m.Status))
                .Select(m => m.Id)
                .ToList();

        if (completableMessagesIds.Count != 1 || completableMessagesIds.Single() != message.Id)
        {
            return false;
        }

        // Going through the task-wide setter gives the last message a DateCompleted, a history
        // entry and a change event.
        await ChangeTaskProcessingStatus(crmTask, MessageProcessingStatusEnum.Completed);

        return true;
    }
}
