using Common.Enums.EntityEnums;
using DomainModel.Entitites.Crm;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Mission;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices;

/// <summary>
/// Brings the messages of a CRM task in line with the edited receiver list: receivers that are new get a
/// task message, active messages of receivers that were removed are canceled. Also counts the open and
/// in-process task messages per role.
/// </summary>
internal class CrmTaskReceiversSubservice : ICrmTaskReceiversSubservice
{
    private readonly IUserSessionManager userSessionManager;
    private readonly IMessageSenderSubservice messageSenderSubservice;
    private readonly IMessageReceiverSubservice messageReceiverSubservice;
    private readonly IMessageCreationSubservice messageCreationSubservice;
    private readonly IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice;
    private readonly IRepository<MessageReceiverGroup> messageReceiverGroupRepository;
    private readonly IRepository<Message> messageRepository;

    public CrmTaskReceiversSubservice(
        IUserSessionManager userSessionManager,
        IMessageSenderSubservice messageSenderSubservice,
        IMessageReceiverSubservice messageReceiverSubservice,
        IMessageCreationSubservice messageCreationSubservice,
        IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
        IRepository<MessageReceiverGroup> messageReceiverGroupRepository,
        IRepository<Message> messageRepository)
    {
        this.userSessionManager = userSessionManager;
        this.messageSenderSubservice = messageSenderSubservice;
        this.messageReceiverSubservice = messageReceiverSubservice;
        this.messageCreationSubservice = messageCreationSubservice;
        this.messageReceiverTypeMatchingSubservice = messageReceiverTypeMatchingSubservice;
        this.messageReceiverGroupRepository = messageReceiverGroupRepository;
        this.messageRepository = messageRepository;
    }

    public async Task<UpdateCrmTaskReceiversResultContract> UpdateCrmTaskReceivers(CrmTask crmTask, EditCrmTaskContract contract)
    {
        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        var createdMessagesIds = new List<Guid>();
        var skippedTextReceivers = new List<SkippedTextReceiverContract>();

        var activeMessages = crmTask.Messages
            .Where(m => CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status))
            .ToList();
        var firstMessage = crmTask.Messages.FirstOrDefault();

        var requestedReceivers = new List<MessageReceiverDto>();
        foreach (AddCrmTaskReceiverContract addCrmTaskReceiverContract in contract.Receivers ?? [])
        {
            CreateMessageReceiversDto dto = new()
            {
                RoleId = addCrmTaskReceiverContract.RoleId,
                DepartmentId = addCrmTaskReceiverContract.DepartmentId.HasValue ? addCrmTaskReceiverContract.DepartmentId : currentUserSession.DepartmentStationId,
                ReceiverGroupId = addCrmTaskReceiverContract.ReceiverGroupId
            };

            var receiverType = messageReceiverTypeMatchingSubservice.GetMatchingReceiverType(new MessageReceiverTypeMatchingDto
            {
                RoleId = addCrmTaskReceiverContract.RoleId,
                DepartmentId = addCrmTaskReceiverContract.DepartmentId,
                ReceiverGroupId = addCrmTaskReceiverContract.ReceiverGroupId
            });

            IEnumerable<MessageReceiverDto> receivers = await messageReceiverSubservice.CreateMatchingMessageReceivers(dto);
            if (receiverType == MessageReceiverKindEnum.Text)
            {
                List<TextMessageReceiverDto> textReceivers = receivers.Where(r => r is TextMessageReceiverDto).Cast<TextMessageReceiverDto>().ToList();
                if (textReceivers.Any())
                {
                    MessageReceiverGroup? receiverGroup = await messageReceiverGroupRepository.GetSingleByIdAsync(addCrmTaskReceiverContract.ReceiverGroupId!.Value);

                    receivers = receivers.Except(textReceivers).ToList();
                    skippedTextReceivers.AddRange(textReceivers.Select(r => new SkippedTextReceiverContract { SkippedTextReceiverName = r.Text, ReceiverGroupName = receiverGroup!.Name }));
                }
            }

            requestedReceivers.AddRange(receivers);
        }

        var requestedReceiverKeys = new HashSet<(Guid?, Guid?, Guid?, Guid?)>();
        MessageSenderDto? sender = null;
        foreach (var receiver in requestedReceivers)
        {
            var key = GetReceiverKey(receiver.ToEntity<MessageReceiver>());
            if (!requestedReceiverKeys.Add(key))
            {
                continue;
            }

            if (activeMessages.Any(m => m.Receiver != null && GetReceiverKey(m.Receiver) == key))
            {
                continue;
            }

            sender ??= await messageSenderSubservice.CreateMessageSender(new CreateMessageSenderDto
            {
                RoleId = firstMessage?.Sender?.RoleId,
                DepartmentId = firstMessage?.Sender?.DepartmentStationId ?? currentUserSession.DepartmentStationId,
                Text = firstMessage?.Sender?.Text ?? string.Empty,
                MissionId = firstMessage?.Sender?.MissionId,
            });

            var messageDto = new MessageDto
            {
                MissionId = crmTask.MissionId,
                Text = contract.Message,
                Status = MessageStatusEnum.Open,
                DateReminder = contract.AlarmAt,
                MessageGroupKey = firstMessage?.MessageGroupKey ?? Guid.NewGuid(),
                Receiver = receiver,
                Sender = sender,
                TransportWay = MessageTransportWayEnum.System,
                CrmTaskId = crmTask.Id,
            };
            createdMessagesIds.Add(await messageCreationSubservice.CreateMessage(MessageCategoryEnum.CrmTask, messageDto));
        }

        foreach (var removedMessage in activeMessages.Where(m => m.Receiver == null || !requestedReceiverKeys.Contains(GetReceiverKey(m.Receiver))))
        {
            removedMessage.Status = MessageStatusEnum.Canceled;
            await messageRepository.UpdateAsync(removedMessage);
        }

        return new UpdateCrmTaskReceiversResultContract
        {
            CreatedMessagesIds = createdMessagesIds,
            SkipedTextReceivers = skippedTextReceivers
        };
    }

    public async Task<IEnumerable<CrmTasksCount>> GetRolesTasksCounts(IEnumerable<Guid> roleIds, Guid? missionId)
    {
        var ids = roleIds.Distinct().ToList();

        var counts = await messageRepository.GetAll()
            .AsNoTracking()
            .Where(m => m.Category == MessageCategoryEnum.CrmTask && m.CrmTaskId != null)
            .Where(m => missionId == null || m.MissionId == missionId)
            .Where(m => m.Receiver.RoleId != null && ids.Contains(m.Receiver.RoleId.Value))
            .Where(m => m.Status == MessageStatusEnum.Open || m.Status == MessageStatusEnum.InProcess)
            .GroupBy(m => new { RoleId = m.Receiver.RoleId!.Value, m.Status })
            .Select(g => new { g.Key.RoleId, g.Key.Status, Count = g.Select(m => m.CrmTaskId).Distinct().Count() })
            .ToListAsync();

        return ids.Select(roleId => new CrmTasksCount
        {
            RoleId = roleId,
            MissionId = missionId ?? Guid.Empty,
            OpenTasksCount = counts.Where(c => c.RoleId == roleId && c.Status == MessageStatusEnum.Open).Sum(c => c.Count),
            InProgressTasksCount = counts.Where(c => c.RoleId == roleId && c.Status == MessageStatusEnum.InProcess).Sum(c => c.Count),
        }).ToList();
    }

    private static (Guid?, Guid?, Guid?, Guid?) GetReceiverKey(MessageReceiver receiver)
        => (receiver.RoleId, receiver.DepartmentStationId, receiver.MissionResourceId, receiver.OrganogramAreaId);
}
