/*
 * Marks a message as completed and records a processing note as the reply to it. MarkAsNoted loads
 * the message, validates its category, sets status and completion time, and updates it. It then
 * records synchronization and history data, queues a change event and calls CreateReadingNote, all
 * inside one transaction. CreateReadingNote reloads the message with its parties and builds the
 * note with sender and receiver swapped. Only after the commit does MarkAsNoted publish a status
 * notification and a synchronization event, so both go out only for changes that were committed.
 */
using System.Threading.Tasks;
using System;
using DomainServices.Interfaces.Messages;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using System.Linq;
using DomainServices.Contracts.Security;
using Microsoft.EntityFrameworkCore;
using MediatR;
using DomainServices.Notifications.Messages;
using Framework.DataAccess.DataContext;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainServices.Interfaces.Synchronization.Messages;

namespace DomainServices.Services.Messages
{
    internal class MessageMarkAsNotedService : IMessageMarkAsNotedService
    {
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageCreationSubservice messageCreationSubservice;
        private readonly IMessageReceiverSubservice messageReceiverSubservice;
        private readonly IMessageSenderSubservice messageSenderSubservice;
        private readonly IUserSessionManager userSessionManager;
        private readonly IMessageMarkAsNotedValidationSubservice messageMarkAsNotedValidationSubservice;
        private readonly IMediator mediator;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageDateTimeProvider messageDateTimeProvider;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        public MessageMarkAsNotedService(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IRepository<Message> messageRepository,
            IMessageCreationSubservice messageCreationSubservice,
            IMessageReceiverSubservice messageReceiverSubservice,
            IMessageSenderSubservice messageSenderSubservice,
            IUserSessionManager userSessionManager,
            IMessageMarkAsNotedValidationSubservice messageMarkAsNotedValidationSubservice,
            IMediator mediator,
            IMessageOperationContext messageOperationContext,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationSubservice messageSynchronizationSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageDateTimeProvider messageDateTimeProvider,
            IMessageOperatingUserProvider messageOperatingUserProvider)
        {
            this.dataContextProvider = dataContextProvider;
            this.messageRepository = messageRepository;
            this.messageCreationSubservice = messageCreationSubservice;
            this.messageReceiverSubservice = messageReceiverSubservice;
            this.messageSenderSubservice = messageSenderSubservice;
            this.userSessionManager = userSessionManager;
            this.messageMarkAsNotedValidationSubservice = messageMarkAsNotedValidationSubservice;
            this.mediator = mediator;
            this.messageOperationContext = messageOperationContext;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationSubservice = messageSynchronizationSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageDateTimeProvider = messageDateTimeProvider;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        public async Task<OperationResultContract> MarkAsNoted(MessageMarkAsNotedContract contract)
        {
            if (contract is null)
                throw new ArgumentNullException(nameof(contract));

            // The synchronization scope is opened first, so under "using var" disposal it is the
            // last scope released. That keeps the shared synchronization context alive while the
            // transaction and data context scopes are disposed.
            using var synchronizationContextScope = messageSynchronizationContextProvider.CreateSharedScope();

            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
            // Every repository write below, including the note created in CreateReadingNote, runs
            // under this transaction. Nothing is committed unless execution reaches CommitAsync.
            using var transactionScope = dataContextProvider.CreateTransactionScope();
            var message = await messageRepository.GetSingleByIdAsync(contract.MessageId);

            // Validation runs before any field is changed, so a rejected category leaves the
            // loaded message untouched and nothing reaches UpdateAsync.
            messageMarkAsNotedValidationSubservice.ValidateMessageCategory(message.Category);

            message.Status = MessageStatusEnum.Completed;
            // The completion time comes from a provider keyed on the mission id rather than the
            // system clock.
            message.DateCompleted = await messageDateTimeProvider.GetCalculatedUtcNow(message.MissionId);
            // ApplyTemplateIfNecessary returns a message that replaces the local reference. The
            // update, history and events below all use that returned instance.
            message = messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(message);
            await messageRepository.UpdateAsync(message);

            // DateModified is read only after UpdateAsync has run.
            messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(
                message.Id, 
                message.DateModified, 
                typeof(Message), 
                message.SiteId,
                message.MissionId);

            var messageOperatingUser = await messageOperatingUserProvider.Get();
            // The history entry records the status just set, so it always stores Completed
            // together with the current view status and operating user.
            await messageHistoryAddingSubservice.Add(message.Id, message.Status, message.ViewStatus, messageOperatingUser);
            // The change event is only queued in the shared operation context here.
            messageOperationContext.Add(new MissionMessageChangeInfoEvent(message.Id, message, ActionTypeEnum.Update, MessageChangeTypeEnum.Status));
            // The note is created before the commit, so the status change and its note are
            // committed together by the same transaction.
            await CreateReadingNote(message.Id);
            await transactionScope.CommitAsync();

            // Publishing happens after CommitAsync, so handlers are never notified about a status
            // change that was not committed.
            await mediator.Publish(new MessageProcessingStatusChanged
            {
                MessageId = message.Id,
                MessageCategory = message.Category,
                NewStatus = MessageProcessingStatusEnum.Completed
            });
            // The synchronization event carries the caller's original contract, not the updated
            // message.
            await messageSynchronizationSubservice.PublishMarkAsNotedEvent(contract);
         
            return new OperationResultContract(true);
        }

        /// <summary>
        /// Builds the reply note for a noted message. The original sender's data becomes the note's
        /// receiver, and the original receiver's data becomes the note's sender.
        /// </summary>
        private async Task<AddOperationResultContract> CreateReadingNote(Guid messageId)
        {
            // The message is reloaded with Sender and Receiver included because the instance in
            // MarkAsNoted is not guaranteed to have them loaded. A missing id yields null here.
            var message = await messageRepository.GetAll()
                .Include(m => m.Sender)
                .Include(m => m.Receiver)
                .SingleOrDefaultAsync(a => a.Id == messageId);

            var receiver = message.Receiver;
            var currentUserSession = await userSessionManager.GetCurrentUserSession();

            // Without an original sender there are no receivers, so the note's Receiver ends up
            // null. When the sender has no DepartmentStationId, the current session's department
            // is used. For example, a sender with only a RoleId gets the session user's station.
            var receiversDtos = message.Sender is not null
                ? await messageReceiverSubservice.CreateMatchingMessageReceivers(new()
                {
                    RoleId = message.Sender?.RoleId,
                    DepartmentId = message.Sender?.DepartmentStationId ?? currentUserSession.DepartmentStationId,
                    OrganogramAreaId = message.Sender?.OrganogramAreaId,
                    MissionResourceId = message.Sender?.MissionResourceId,
                    Text = message.Sender?.Text
                })
                : Enumerable.Empty<DomainServices.Dto.Messages.Receivers.MessageReceiverDto>();


            // Without an original receiver, null is passed to CreateMessageSender. The same
            // session fallback applies to DepartmentId.
            var createMessageSenderDto = receiver is not null
                ? new DomainServices.Dto.Messages.CreateMessageSenderDto
                {
                    RoleId = receiver?.RoleId,
                    DepartmentId = receiver?.DepartmentStationId ?? currentUserSession.DepartmentStationId,
                    OrganogramAreaId = receiver?.OrganogramAreaId,
                    Text = receiver?.Text,
                    MissionResourceId = receiver?.MissionResourceId,
                }
                : null;

            var senderDto = await messageSenderSubservice.CreateMessageSender(createMessageSenderDto);

            // The note has empty text and keeps the original's mission and group key.
            // ParentMessageId links it back to the noted message.
            var messageDto = new Dto.Messages.MessageDto
            {
                Text = string.Empty,
                ParentMessageId = messageId,
                MissionId = message.MissionId,
                Receiver = receiversDtos.FirstOrDefault(),
                Sender = senderDto,
                TransportWay = MessageTransportWayEnum.System,
                Status = MessageStatusEnum.Sent,
                Priority = MessagePriorityEnum.Normal,
                MessageGroupKey = message.MessageGroupKey
            };

            // The note is stored with the ProcessingNote category, and the created result is
            // wrapped for the caller.
            return new AddOperationResultContract(await messageCreationSubservice.CreateMessage(MessageCategoryEnum.ProcessingNote, messageDto));
        }
    }
}
