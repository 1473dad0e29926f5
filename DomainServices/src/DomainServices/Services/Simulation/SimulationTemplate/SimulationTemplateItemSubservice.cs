/*
 * Turns sender and receiver input into the simulation's own sender and receiver records. It also
 * keeps a simulation event and its messages in step when a message is planned. GetSender and
 * GetReceiver first build real message senders or receivers through the message subservices,
 * filling in the department from the current user session where needed. They then copy the
 * relevant ids and text into a SimulationMessageSender or SimulationMessageReceiver.
 * SetEventValuesForMessage can take a joker event out of joker state by giving it a one-hour slot,
 * or clear its dates and call ChangeEventMessagesToJoker to push joker state down to the event's
 * messages. ChangeEventMessagesShowInTimeline copies one visibility flag to all messages of an
 * event.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Interfaces.Simulation.SimulationTemplate;
using Microsoft.EntityFrameworkCore;
using Framework.DataAccess.DataContext;
using DomainModel;
using Common;
using Common.Attributes;

namespace DomainServices.Services.Simulation.SimulationTemplate
{
    internal class SimulationTemplateItemSubservice : ISimulationTemplateItemSubservice
    {
        private readonly IRepository<SimulationMessage> simulationMessageRepository;
        private readonly IRepository<SimulationEvent> simulationEventRepository;
        private readonly IMessageReceiverSubservice messageReceiverSubservice;
        private readonly IMessageSenderSubservice messageSenderSubservice;
        private readonly IMessageAttachmentSubservice messageAttachmentSubservice;
        private readonly IAttachmentValidationService attachmentValidationService;
        private readonly IUserSessionManager userSessionManager;

        public SimulationTemplateItemSubservice(
            IRepository<SimulationMessage> simulationMessageRepository,
            IRepository<SimulationEvent> simulationEventRepository,
            IMessageReceiverSubservice messageReceiverSubservice,
            IMessageSenderSubservice messageSenderSubservice,
            IMessageAttachmentSubservice messageAttachmentSubservice,
            IAttachmentValidationService attachmentValidationService,
            IUserSessionManager userSessionManager)
        {
            this.simulationMessageRepository = simulationMessageRepository;
            this.simulationEventRepository = simulationEventRepository;
            this.messageReceiverSubservice = messageReceiverSubservice;
            this.messageSenderSubservice = messageSenderSubservice;
            this.messageAttachmentSubservice = messageAttachmentSubservice;
            this.attachmentValidationService = attachmentValidationService;
            this.userSessionManager = userSessionManager;
        }

        public async Task<SimulationMessageSender> GetSender(AddMessageSenderDto? senderDto)
        {
            // The session is read before the null check, so it is fetched even when no sender is
            // given; its DepartmentStationId always becomes the created sender's department.
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            if (senderDto == null)
            {
                // No sender input yields null rather than an empty sender.
                return null;
            }
            var createSenderDto = new CreateMessageSenderDto
            {
                MissionResourceId = senderDto.MissionResourceId,
                OrganogramAreaId = senderDto.OrganogramAreaId,
                RoleId = senderDto.RoleId,
                DepartmentId = currentUserSession.DepartmentStationId,
                Text = senderDto.Text,
            };

            // The values copied below come from the created sender, not from the input; its
            // department is not carried into the simulation sender.
            var sender = await messageSenderSubservice.CreateMessageSender(createSenderDto);

            return new SimulationMessageSender()
            {
                Text = sender.Text,
                MissionResourceId = sender.MissionResourceId,
                OrganogramAreaId = sender.OrganogramAreaId,
                RoleId = sender.RoleId,
            };
        }

        public async Task<SimulationMessageReceiver> GetReceiver(AddMessageReceiverDto receiverDto)
        {
            if (receiverDto == null)
            {
                // Only a null input yields null; every other path returns an object, possibly an
                // empty one.
                return null;
            }
            var currentUserSession = await userSessionManager.GetCurrentUserSession();
            // Starts as an empty receiver, so an unmatched receiver type or a blank text receiver
            // returns this empty object rather than null.
            var result = new SimulationMessageReceiver();

            // An explicit DepartmentId wins; only when it is null does the current user's
            // department station fill in.
            var createMessageReceiversDto = new CreateMessageReceiversDto()
            {
                OrganogramAreaId = receiverDto.OrganogramAreaId,
                ReceiverGroupId = receiverDto.ReceiverGroupId,
                RoleId = receiverDto.RoleId,
                Text = receiverDto.Text,
                MissionResourceId = receiverDto.MissionResourceId,
                DepartmentId = receiverDto.DepartmentId ?? currentUserSession.DepartmentStationId
            };
            // Only the first matching receiver is used; First throws InvalidOperationException if
            // the subservice returns none.
            var receiver = (await messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto)).First();

            // Each receiver kind fills only its own id field plus Text and IsCC; a role receiver
            // also carries its department.
            switch (receiver)
            {
                case RoleMessageReceiverDto roleReceiver:
                    result = new SimulationMessageReceiver
                    {
                        RoleId = roleReceiver.RoleId,
                        DepartmentStationId = roleReceiver.DepartmentId,
                        Text = roleReceiver.Text,
                        IsCC = roleReceiver.IsCC,
                    };
                    break;

                case OrganogramAreaMessageReceiverDto organogramAreaReceiver:
                    result = new SimulationMessageReceiver
                    {
                        OrganogramAreaId = organogramAreaReceiver.OrganogramAreaId,
                        Text = organogramAreaReceiver.Text,
                        IsCC = organogramAreaReceiver.IsCC,
                    };
                    break;

                case MissionResourceMessageReceiverDto missionResourceReceiver:
                    result = new SimulationMessageReceiver
                    {
                        MissionResourceId = missionResourceReceiver.MissionResourceId,
                        Text = missionResourceReceiver.Text,
                        IsCC = missionResourceReceiver.IsCC,
                    };
                    break;

                case TextMessageReceiverDto textMessageReceiverDto:
                    // A null or whitespace text leaves the result empty; otherwise the receiver is
                    // flagged IsEmail when EmailHelper recognises the text as an email address.
                    if (!String.IsNullOrWhiteSpace(textMessageReceiverDto.Text))
                    {
                        result = new SimulationMessageReceiver
                        {
                            Text = textMessageReceiverDto.Text,
                            IsEmail = EmailHelper.IsEmail(textMessageReceiverDto.Text),
                            IsCC = textMessageReceiverDto.IsCC,
                        };
                    }
                    break;

                case DepartmentMessageReceiverDto departmentReceiverDto:
                    {
                        result = new SimulationMessageReceiver
                        {
                            DepartmentStationId = departmentReceiverDto.DepartmentId,
                            Text = departmentReceiverDto.Text,
                            IsCC = departmentReceiverDto.IsCC,

                        };
                        break;
                    }
            }

            return result;
        }

        public async Task SetEventValuesForMessage(Guid? eventId, bool showInTimeline, DateTime? messageDateTime, bool notUsed, bool isJoker = false)
        {
            // Null and Guid.Empty both mean the message has no event, so nothing is loaded or
            // saved.
            if (eventId.HasValue && eventId != Guid.Empty)
            {
                var simulationEvent = await simulationEventRepository.GetSingleAsync(x => x.Id == eventId.Value);
                // Only a joker event is changed, and only when the message itself is not being
                // saved as a joker; otherwise the event is neither modified nor saved.
                if (simulationEvent.IsJoker && !isJoker)
                {
                    // Visibility is only switched on here; passing false does not hide an event
                    // that is already visible.
                    if (showInTimeline)
                    {
                        simulationEvent.IsVisibleInTimeline = true;
                    }

                    if (messageDateTime.HasValue && simulationEvent.IsJoker)
                    {
                        // A message time fixes the event to a one-hour slot, e.g. a message at
                        // 14:00 gives 14:00 to 15:00, and the event stops being a joker.
                        simulationEvent.StartDate = messageDateTime.Value;
                        simulationEvent.EndDate = messageDateTime.Value.AddHours(1);
                        simulationEvent.IsJoker = false;

                    }
                    else if (!messageDateTime.HasValue && !notUsed)
                    {
                        // With no time and notUsed false, the event loses its dates and stays a
                        // joker; passing null for both dates makes ChangeEventMessagesToJoker turn
                        // its messages into jokers too.
                        simulationEvent.StartDate = null;
                        simulationEvent.EndDate = null;
                        simulationEvent.IsJoker = true;
                        await ChangeEventMessagesToJoker(simulationEvent.Id, null, null);
                    }
                    // Saved whenever the joker checks above pass, even if neither date branch
                    // changed anything.
                    await simulationEventRepository.UpdateAsync(simulationEvent);
                }
            }
        }

        public async Task ChangeEventMessagesToJoker(Guid eventId, DateTime? startEventDateTime, DateTime? endEventDateTime)
        {
            // Both dates null is the signal to turn messages into jokers; if either date is given,
            // the messages are scheduled instead.
            var changeToJoker = !startEventDateTime.HasValue && !endEventDateTime.HasValue;
            var eventMessages = await simulationMessageRepository.GetMany(x => x.SimulationEventId == eventId).ToListAsync();

            // When the event has no messages, the save is skipped.
            if (!eventMessages.Any())
            {
                return;
            }
            foreach (var eventMessage in eventMessages)
            {
                if (changeToJoker)
                {
                    eventMessage.IsJoker = true;
                    // A joker message carries no planned date.
                    eventMessage.PlannedDate = null;
                }
                else
                {
                    eventMessage.IsJoker = false;
                    // Scheduled messages are reset to normal priority; only those without a
                    // planned date take the event start, and existing planned dates are kept.
                    eventMessage.Priority = MessagePriorityEnum.Normal;
                    if (!eventMessage.PlannedDate.HasValue)
                    {
                        eventMessage.PlannedDate = startEventDateTime.Value;
                    }
                }
            }
            // All changed messages are saved in one range update.
            await simulationMessageRepository.UpdateRangeAsync(eventMessages);
        }

        public async Task ChangeEventMessagesShowInTimeline(Guid eventId, bool showInTimeline)
        {
            // Unlike ChangeEventMessagesToJoker there is no early return, so UpdateRangeAsync is
            // called even when the list is empty.
            var eventMessages = await simulationMessageRepository.GetMany(x => x.SimulationEventId == eventId).ToListAsync();
            foreach (var eventMessage in eventMessages)
            {
               eventMessage.IsVisibleInTimeline = showInTimeline;
            }
            await simulationMessageRepository.UpdateRangeAsync(eventMessages);
        }
    }
}
