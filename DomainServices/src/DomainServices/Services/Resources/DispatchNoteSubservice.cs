/*
 * Sends dispatch notes to mission resources, builds grouped dispatch note data for a set of
 * resources, and decides whether a resource status change calls for a dispatch note. Sending runs
 * inside a shared synchronization scope and a shared data context scope. It checks the sender
 * role, then opens a transaction. Inside it, the code cancels any still-active dispatch notes
 * addressed to the same resources, creates one message per matching receiver and creates automatic
 * copies. After the commit it publishes a synchronization event. The cancel step runs before
 * creation so that the new notes are not caught by the cancel query.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Immutable;

namespace DomainServices.Services.Resources
{
    /// <summary>
    /// The query and send methods share no state across calls; every dependency is injected and
    /// only read.
    /// </summary>
    internal class DispatchNoteSubservice : IDispatchNoteSubservice
    {
        /// <summary>
        /// Dispatch note statuses that should be cancelled when a new dispatch note
        /// containing the same mission resources is sent.
        /// </summary>
        private static readonly ImmutableHashSet<MessageStatusEnum> ActiveDispatchNoteStatuses =
            [MessageStatusEnum.Sent, MessageStatusEnum.ToSend, MessageStatusEnum.Open, MessageStatusEnum.InProcess];

        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IUserSessionManager userSessionManager;
        private readonly IRoleConfigurationManager roleConfigurationManager;
        private readonly IMessageAutomaticCopySubservice messageAutomaticCopySubservice;
        private readonly IMessageSenderSubservice messageSenderSubservice;
        private readonly IMessageReceiverSubservice messageReceiverSubservice;
        private readonly IMessageCreationSubservice messageCreationSubservice;
        private readonly IRepository<MissionResource> missionResourceRepository;
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
        private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        private readonly IMessageOperationContext messageOperationContext;
        private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

        public DispatchNoteSubservice(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IUserSessionManager userSessionManager,
            IRoleConfigurationManager roleConfigurationManager,
            IMessageAutomaticCopySubservice messageAutomaticCopySubservice,
            IMessageSenderSubservice messageSenderSubservice,
            IMessageReceiverSubservice messageReceiverSubservice,
            IMessageCreationSubservice messageCreationSubservice,
            IRepository<MissionResource> missionResourceRepository,
            IRepository<Message> messageRepository,
            IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
            IMessageSynchronizationSubservice messageSynchronizationSubservice,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageOperationContext messageOperationContext,
            IMessageOperatingUserProvider messageOperatingUserProvider)
        {
            this.dataContextProvider = dataContextProvider;
            this.userSessionManager = userSessionManager;
            this.roleConfigurationManager = roleConfigurationManager;
            this.messageAutomaticCopySubservice = messageAutomaticCopySubservice;
            this.messageSenderSubservice = messageSenderSubservice;
            this.messageReceiverSubservice = messageReceiverSubservice;
            this.messageCreationSubservice = messageCreationSubservice;
            this.missionResourceRepository = missionResourceRepository;
            this.messageRepository = messageRepository;
            this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
            this.messageSynchronizationSubservice = messageSynchronizationSubservice;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageOperationContext = messageOperationContext;
            this.messageOperatingUserProvider = messageOperatingUserProvider;
        }

        /// <summary>
        /// Messages are created only after validation passes. A radio sender role outside
        /// synchronization handling returns without sending anything and without publishing an
        /// event.
        /// </summary>
        public async Task SendDispatchNote(SendDispatchNoteContract contract)
        {
            // Using declarations dispose in reverse order, so the synchronization scope outlives
            // the data context scope opened in the nested block below.
            using var scope = messageSynchronizationContextProvider.CreateSharedScope();

            {
                // The inner block ends before the outer one, so the data context scope is disposed
                // before the synchronization scope.
                using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

                // The null check runs after both scopes are opened, so a null contract still
                // throws, but only once the scopes exist.
                if (contract == null)
                    throw new ArgumentNullException(nameof(contract));

                var currentUserSession = await userSessionManager.GetCurrentUserSession();

                // When GetContext returns null, null == false evaluates to false, so the role
                // check is skipped. The check only runs when a context exists and is not handling
                // a synchronization event. A null SenderRoleId makes .Value throw.
                if (messageSynchronizationContextProvider.GetContext(createIfNecessary: false)?.IsHandlingSynchronizationEvent == false
                    && !currentUserSession.HasActiveRole(contract.SenderRoleId!.Value))
                {
                    throw new ValidationErrorException(new ValidationError
                    {
                        MemberName = nameof(contract.SenderRoleId),
                        ClientMessage = new TranslatedClientMessage("Common_UserIsNoLongerInSelectedRole")
                    });
                }

                // The role configuration is looked up by SenderRoleId. It is needed only for its
                // IsRadio flag in the check below.
                var senderRole = (await roleConfigurationManager.GetRoleConfigurations())[contract.SenderRoleId!.Value];

                // The radio shortcut uses the same context condition as the role check. When
                // handling a synchronization event, or when no context exists, radio roles proceed
                // and messages are created.
                if (messageSynchronizationContextProvider.GetContext(createIfNecessary: false)?.IsHandlingSynchronizationEvent == false
                    && senderRole.IsRadio)
                {
                    return;
                }

                // Cancellation, creation and copying commit together. If any step throws, the
                // commit is not reached and no event is published.
                using (var transactionScope = dataContextProvider.CreateTransactionScope())
                {
                    await CancelPreviousDispatchNotes(contract, currentUserSession);

                    var receiverMessages = await CreateMessagesToReceivers(contract);
                    await CreateAutomaticCopies(receiverMessages);

                    await transactionScope.CommitAsync();
                }

                // The event is published only after a successful commit and outside the
                // transaction.
                await messageSynchronizationSubservice.PublishSendDispatchNoteEvent(contract);
            }
        }

        /// <summary>
        /// Marks as canceled every active dispatch note whose receiver is one of the contract's
        /// mission resources. It records a history entry and a change event for each one.
        /// </summary>
        private async Task CancelPreviousDispatchNotes(SendDispatchNoteContract contract, UserSessionContract currentUserSession)
        {
            // Matches category DispatchNote with a status in ActiveDispatchNoteStatuses, and a
            // receiver mission resource listed in the contract. The receiver's department must be
            // either unset or equal to the current user's department, so notes addressed to
            // another department's receivers stay untouched.
            var messagesToCancel = await messageRepository.GetAll()
                .Where(m => m.Category == MessageCategoryEnum.DispatchNote)
                .Where(m => ActiveDispatchNoteStatuses.Contains(m.Status))
                .Where(m => m.Receiver.MissionResourceId.HasValue
                    && contract.ReceiverMissionResourceIds.Contains(m.Receiver.MissionResourceId.Value)
                    && (m.Receiver.DepartmentStationId == null
                        || m.Receiver.DepartmentStationId == currentUserSession.DepartmentStationId))
                .ToListAsync();

            // The operating user is fetched once and reused for every history entry.
            var messageOperatingUser = await messageOperatingUserProvider.Get();

            foreach (var message in messagesToCancel)
            {
                // The status is set before the history call, so the history entry records Canceled
                // rather than the previous status.
                message.Status = MessageStatusEnum.Canceled;

                await messageHistoryAddingSubservice.Add(message.Id, message.Status, message.ViewStatus, messageOperatingUser);

                messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                    message.Id,
                    message.MissionId,
                    message.RelatedMissionId,
                    message.SiteId,
                    ActionTypeEnum.Update,
                    MessageChangeTypeEnum.Status,
                    false));
            }
        }

        /// <summary>
        /// Creates the outgoing messages and returns their ids for the copy step. Every message
        /// from one send shares a single group key and a single sender record.
        /// </summary>
        private async Task<IEnumerable<Guid>> CreateMessagesToReceivers(SendDispatchNoteContract contract)
        {
            var messageGroupKey = Guid.NewGuid();
            // The user's department is used both for the sender and for resolving receivers.
            var currentUserSession = await userSessionManager.GetCurrentUserSession();

            var createSenderDto = new CreateMessageSenderDto
            {
                RoleId = contract.SenderRoleId,
                DepartmentId = currentUserSession.DepartmentStationId
            };
            // One sender record is created and reused for all messages of this send.
            var sender = await messageSenderSubservice.CreateMessageSender(createSenderDto);

            // Blank parts are dropped before joining with a newline. For example, DispatchNote "Go
            // to gate" with a whitespace-only Message gives "Go to gate", and two blank parts give
            // an empty string.
            var textParts = new List<string>();
            if (!string.IsNullOrWhiteSpace(contract.DispatchNote))
                textParts.Add(contract.DispatchNote);
            if (!string.IsNullOrWhiteSpace(contract.Message))
                textParts.Add(contract.Message);

            var createdMessagesIds = new List<Guid>();

            // A resource id listed twice is processed twice and produces duplicate messages.
            foreach (var receiverMissionResourceId in contract.ReceiverMissionResourceIds)
            {
                var createMessageReceiversDto = new CreateMessageReceiversDto()
                {
                    MissionResourceId = receiverMissionResourceId,
                    DepartmentId = currentUserSession.DepartmentStationId
                };

                // A resource can resolve to zero, one or several receivers. Zero receivers means
                // no message is created for that resource.
                var matchingReceivers = await messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto);

                foreach (var matchingReceiver in matchingReceivers)
                {
                    // The text is rebuilt for each receiver from the same parts, so all messages
                    // carry identical text and start in status Sent.
                    var messageDto = new MessageDto()
                    {
                        MessageGroupKey = messageGroupKey,
                        Receiver = matchingReceiver,
                        Sender = sender,
                        MissionId = contract.MissionId,
                        Text = string.Join(Environment.NewLine, textParts),
                        Status = MessageStatusEnum.Sent
                    };

                    var createdMessageId = await messageCreationSubservice.CreateMessage(MessageCategoryEnum.DispatchNote, messageDto);
                    createdMessagesIds.Add(createdMessageId);
                }
            }

            return createdMessagesIds;
        }

        /// <summary>
        /// Copies are created from the ids gathered in CreateMessagesToReceivers, inside the same
        /// transaction.
        /// </summary>
        private async Task CreateAutomaticCopies(IEnumerable<Guid> messageIds)
        {
            await messageAutomaticCopySubservice.CreateAutomaticMessageCopies(messageIds);
        }

        /// <summary>
        /// Returns one entry per group of resources that share mission status, organogram area and
        /// leader flag. Ids that match no resource are silently absent from the result.
        /// </summary>
        public async Task<IEnumerable<DispatchNoteDataContract>> GetDispatchNotesData(IEnumerable<Guid> missionResourceIds)
        {
            // A null argument throws. An empty one returns an empty result without querying.
            if (missionResourceIds == null)
                throw new ArgumentNullException(nameof(missionResourceIds));

            if (!missionResourceIds.Any())
                return Enumerable.Empty<DispatchNoteDataContract>();

            // RadioChannel and OrganogramArea are included because the mapping below reads their
            // properties after the query has run.
            var resources = await missionResourceRepository.GetAll()
                .Include(r => r.RadioChannel)
                .Include(r => r.OrganogramArea)
                .Where(m => missionResourceIds.Contains(m.Id))
                .ToListAsync();

            // Grouping is done in memory on the anonymous key. For example, three resources where
            // two share status, area and leader flag yield two groups.
            var resourceGroups = resources.GroupBy(r => new { r.ResourceMissionStatusEnum, r.OrganogramAreaId, r.IsOrganogramAreaLeadingResource });

            var results = new List<DispatchNoteDataContract>();

            foreach (var resourceGroup in resourceGroups)
            {
                var dispatchNoteData = new DispatchNoteDataContract
                {
                    MissionStatus = resourceGroup.Key.ResourceMissionStatusEnum,
                    Resources = resourceGroup.Select(r => new DispatchNoteMissionResourceContract
                    {
                        Id = r.Id,
                        Name = r.Name,
                        RadioCall = r.RadioCall,
                        RadioChannelName = r.RadioChannel?.Name
                    }).ToList()
                };

                // Only mission statuses listed as keys in MissionStatusOrganogramAreaTypes get a
                // leader flag and area. For other statuses, IsLeader and OrganogramArea keep their
                // defaults.
                if (ResourceStatusService.MissionStatusOrganogramAreaTypes.ContainsKey(resourceGroup.Key.ResourceMissionStatusEnum))
                {
                    dispatchNoteData.IsLeader = resourceGroup.Key.IsOrganogramAreaLeadingResource;

                    // All resources in a group share OrganogramAreaId, so the first resource's
                    // area stands for the whole group. A null area leaves OrganogramArea unset.
                    var groupOrganogramArea = resourceGroup.Select(r => r.OrganogramArea).FirstOrDefault();

                    if (groupOrganogramArea != null)
                    {
                        // A whitespace-only map address becomes null. Longitude and latitude are
                        // passed on only when the area is visible on the map, and are null
                        // otherwise.
                        dispatchNoteData.OrganogramArea = new DispatchNoteOrganogramAreaContract
                        {
                            Id = groupOrganogramArea.Id,
                            Name = groupOrganogramArea?.Name,
                            Abbreviation = groupOrganogramArea?.Abbreviation,
                            MapAddress = string.IsNullOrWhiteSpace(groupOrganogramArea?.MapAddress) ? null : groupOrganogramArea?.MapAddress,
                            MapLongitude = !(groupOrganogramArea?.IsVisibleOnMap ?? false) ? null : groupOrganogramArea.MapLongitude,
                            MapLatitude = !(groupOrganogramArea?.IsVisibleOnMap ?? false) ? null : groupOrganogramArea.MapLatitude,
                        };
                    }
                }

                results.Add(dispatchNoteData);
            }

            return results;
        }

        /// <summary>
        /// A resource qualifies only when its current working status is InMission and either its
        /// mission status or its working status changed.
        /// </summary>
        public bool CheckIfQualifiesForDispatchNote(CheckDispatchNoteQualificationContract contract)
        {
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            // For example, a resource already InMission whose mission status is unchanged gives
            // false. One whose working status just became InMission gives true even with the same
            // mission status. Any change while the current working status is not InMission gives
            // false.
            return contract.CurrentWorkingStatus == ResourceWorkingStatusEnum.InMission
                && (contract.PreviousMissionStatus != contract.CurrentMissionStatus
                || contract.PreviousWorkingStatus != contract.CurrentWorkingStatus);
        }
    }
}
