/*
 * Answers read-only questions about messages: single messages, a mission's news feed, counts of
 * what exists per role, CC receivers of replies, and batches of new messages to pass on to outside
 * systems. Most methods query the message repository directly and shape rows into contracts inside
 * the database query. The existence checks instead gather results from five specialised querying
 * services (incoming, external, outgoing, planned and note). The methods keep no state between
 * calls, and the data context provider is used only to give the CC-receiver joins one shared
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Messages.MessageExistence;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Dto.Mission.Messages;
using DomainServices.Interfaces.Messages.Querying;
using DomainServices.Notifications.Grpc;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Messages.Querying;

internal class MessageQueryingService : IMessageQueryingService
{
    private readonly IRepository<Message> messageRepository;
    private readonly IRepository<MessageReceiver> messageReceiverRepository;
    private readonly IOutgoingMessageQueryingService outgoingMessageQueryingService;
    private readonly IIncomingMessageQueryingService incomingMessageQueryingService;
    private readonly IPlannedMessageQueryingService plannedMessageQueryingService;
    private readonly IExternalMessageQueryingService externalMessageQueryingService;
    private readonly INoteMessageQueryingService noteMessageQueryingService;
    /// <summary>
    /// Used only by GetCcReceivers, to open a scope in which the repository queries share one data
    /// context.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public MessageQueryingService(
        IRepository<Message> messageRepository, 
        IRepository<MessageReceiver> messageReceiverRepository, 
        IOutgoingMessageQueryingService outgoingMessageQueryingService,
        IIncomingMessageQueryingService incomingMessageQueryingService,
        IPlannedMessageQueryingService plannedMessageQueryingService,
        IExternalMessageQueryingService externalMessageQueryingService,
        INoteMessageQueryingService noteMessageQueryingService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.messageRepository = messageRepository;
        this.messageReceiverRepository = messageReceiverRepository;
        this.incomingMessageQueryingService = incomingMessageQueryingService;
        this.outgoingMessageQueryingService = outgoingMessageQueryingService;
        this.plannedMessageQueryingService = plannedMessageQueryingService;
        this.externalMessageQueryingService = externalMessageQueryingService;
        this.noteMessageQueryingService = noteMessageQueryingService;
        this.dataContextProvider = dataContextProvider;
    }

    public async Task<GetMessageContract> GetMessage(Guid id)
    {
        // Loads the message together with its subtype, sender and type so their names can be read
        // below without further queries.
        Message messageEntity = await messageRepository.GetSingleByIdAsync(id, nameof(Message.MessageSubType), nameof(Message.Sender), nameof(Message.MessageType));

        // Enum fields are sent as their names, while Priority and Status are sent as integers; a
        // message without a sender gets a null SenderName.
        GetMessageListDto messageDto = new GetMessageListDto
        {
            Accuracy = messageEntity.Accuracy.ToString(),
            DateCreated = messageEntity.DateCreated,
            Direction = messageEntity.Direction.ToString(),
            Id = messageEntity.Id,
            JobTypeName = messageEntity.MessageSubType.Name,
            MessageTypeName = messageEntity.MessageType.Name,
            Priority = (int)messageEntity.Priority!.Value,
            SenderName = messageEntity.Sender?.Text,
            Status = (int)messageEntity.Status,
            Text = messageEntity.Text,
            TransportWay = messageEntity.TransportWay.ToString()
        };

        return new GetMessageContract(messageDto);
    }

    public async Task<IList<GetNewsMessageContract>> GetNewsMessages(Guid missionId)
    {
        // Returns the mission's news messages oldest first and leaves out hidden ones; the message
        // type is included for the contract that is built from each row.
        return await messageRepository.GetMany(x=> x.MissionId == missionId && x.IsNewsMessage && x.Status != MessageStatusEnum.Hidden, nameof(Message.MessageType)).OrderBy(x => x.DateCreated).Select(x=>new GetNewsMessageContract(x)).ToListAsync();
    }

    public async Task<MessageExistenceContract> CheckMessageExistence(MessageExistenceFilterContract filter)
    {
        // The five checks run one after another, each giving a list per role. Incoming, external
        // and note results leave out archived messages, while outgoing and planned results take no
        // status filter.
        List<MessageExistenceForRoleContract> incomingResult = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.NotArchived);
        List<MessageExistenceForRoleContract> externalWithoutMission = await externalMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.NotArchived);
        List<MessageExistenceForRoleContract> outgoingResult = await outgoingMessageQueryingService.CheckExistence(filter);
        List<MessageExistenceForRoleContract> plannedResult = await plannedMessageQueryingService.CheckExistence(filter);
        List<MessageExistenceForRoleContract> noteResult = await noteMessageQueryingService.CheckExistence(filter, NoteMessageStatusFilterEnum.NotArchivated);

        return new MessageExistenceContract
        {
            Incoming = incomingResult,
            Outgoing = outgoingResult,
            Planned = plannedResult,
            ExternalWithoutMission = externalWithoutMission,
            Note = noteResult
        };
    }

    public async Task<MessageExistenceWithStatusContract> CheckMessageExistenceWithStatus(MessageExistenceFilterContract filter)
    {
        // Each list covers one status bucket for the same filter, so a message can appear in more
        // than one bucket only if the called service counts it under several filters.
        List<MessageExistenceForRoleContract> incomingNotViewed = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.NotViewed);
        List<MessageExistenceForRoleContract> incomingOpened = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.NotViewed);
        List<MessageExistenceForRoleContract> incomingProcessed = await incomingMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.Processed);
        List<MessageExistenceForRoleContract> externalWithoutMissionNotViewed = await externalMessageQueryingService.CheckExistence(filter, IncomingMessageStatusFilterEnum.NotViewed);
        List<MessageExistenceForRoleContract> noteNotViewed = await noteMessageQueryingService.CheckExistence(filter, NoteMessageStatusFilterEnum.NotViewed);

        return new MessageExistenceWithStatusContract
        {
            IncomingNotViewed = incomingNotViewed,
            IncomingOpened = incomingOpened,
            IncomingProcessed = incomingProcessed,
            ExternalWithoutMissionNotViewed = externalWithoutMissionNotViewed,
            NoteNotViewed = noteNotViewed
        };
    }

    public async Task<List<string>> GetCcReceivers(GetMessageCcReceiversContract contract)
    {
        using IDisposable dataContextScope = dataContextProvider.CreateSharedDataContextScope();
            
        // Pairs each message with its child messages through ParentMessageId. The cast to Guid?
        // makes both key types match, and children with a null ParentMessageId never match.
        return await messageRepository.GetAll().Join(messageRepository.GetAll(), 
            message => (Guid?)message.Id, 
            childMessage => childMessage.ParentMessageId, 
            (message, childMessage) => new { message, childMessage })
            .Join(messageReceiverRepository.GetAll(), 
                t => t.childMessage.ReceiverId, 
                childMessageReceiver => (Guid?)childMessageReceiver.Id, 
                (t, childMessageReceiver) => new { t, childMessageReceiver })
            .Where(t => contract.MessageIds.Contains(t.t.message.Id) && t.childMessageReceiver.IsCC)
            .Select(t => t.childMessageReceiver.Text)
            .ToListAsync();
    }

    public async Task<List<DorbevexMessageContract>> GetDorbevexMessages(DateTime offsetDate)
    {
        // The time bound is strict, so a message created exactly at offsetDate is not returned;
        // passing the DateCreated of the last message handled therefore does not repeat it. Only
        // completed messages sent by Commsvr that have a message type are included.
        return await messageRepository.GetMany(m => m.DateCreated > offsetDate && m.TransportWay == MessageTransportWayEnum.Commsvr && m.MessageTypeId != null && m.Status == MessageStatusEnum.Completed,
                nameof(Message.MessageType), nameof(Message.Mission), "Sender.Role", "Receiver.Role")
            .OrderBy(m => m.DateCreated)
            .Select(m => new DorbevexMessageContract
            {
                Id = m.Id,
                Text = m.Text,
                Sender = m.Sender.Text,
                Receiver = m.Receiver.Text,
                Accuracy = m.Accuracy,
                Direction = m.Direction,
                MessageStatus = m.Status,
                Priority = m.Priority,
                MessageGroupKey = m.MessageGroupKey,
                MessageTypeId = m.MessageTypeId,
                MessageTypeName = m.MessageType.Name,
                DateCreated = m.DateCreated,
                ReceiverDorbevexId = m.Receiver.Role.DorbevexId ?? string.Empty,
                SenderDorbevexId = m.Sender.Role.DorbevexId ?? string.Empty,
                MissionId = m.Mission.Id,
                MissionExternalId = m.Mission.ExternalId ?? m.Mission.ElsMissionTakeOverHistories.Where(o => o.IsMainElsMission).Select(o => o.Mission.ExternalId).FirstOrDefault(),
                SendToEls = m.MessageType.SendToEls
            }).ToListAsync();
    }

    /// <summary>
    /// Like the Dorbevex export, the time bound is strict, so passing the DateCreated of the last
    /// handled message does not return it again. Only TETRA SDS messages whose receiver is linked
    /// to a mission resource are taken.
    /// </summary>
    public async Task<List<AddMessageTetraNotification>> GetTetraMessages(DateTime offsetDate)
    {
        return (await messageRepository.GetMany(m => 
                m.DateCreated > offsetDate &&
                m.TransportWay == MessageTransportWayEnum.TetraSds &&  
                m.Receiver.MissionResourceId != null)
                .OrderBy(m => m.DateCreated)
                .Select(m => new AddMessageTetraNotification
                {
                    Id = m.Id,
                    Text = m.Text,
                    MissionResourceId = m.Receiver.MissionResourceId.Value,
                    MonitoringId = m.Receiver.MissionResource.Resource.IsSingleMissionResource 
                            ? m.Receiver.MissionResource.Resource.SingleMissionResourceDevices.Select(rd => rd.MonitoringId).FirstOrDefault() 
                            : m.Receiver.MissionResource.Resource.ResourceDevices.Select(rd => rd.MonitoringId).FirstOrDefault()
                }).ToListAsync())
            .Where(o => !string.IsNullOrEmpty(o.MonitoringId))
            .ToList();
    }

    /// <summary>
    /// Does nothing, so disposing the service leaves the injected repositories and querying
    /// services as they are.
    /// </summary>
    public void Dispose()
    {
    }
}
