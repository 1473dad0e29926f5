using Common.Roles;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal
{
    /// <summary>
    /// Sends a copy of each given message to every role with the automatic copy function, except the
    /// sender and receiver roles of the message. Roles not allowed in the receiver's department get no copy.
    /// </summary>
    internal class MessageAutomaticCopySubservice : IMessageAutomaticCopySubservice
    {
        private readonly IRepository<Message> messageRepository;
        private readonly IRoleConfigurationManager roleConfigurationManager;
        private readonly IMessageSenderSubservice messageSenderSubservice;
        private readonly IMessageReceiverSubservice messageReceiverSubservice;
        private readonly IMessageCreationSubservice messageCreationSubservice;

        public MessageAutomaticCopySubservice(
            IRepository<Message> messageRepository,
            IRoleConfigurationManager roleConfigurationManager,
            IMessageSenderSubservice messageSenderSubservice,
            IMessageReceiverSubservice messageReceiverSubservice,
            IMessageCreationSubservice messageCreationSubservice)
        {
            this.messageRepository = messageRepository;
            this.roleConfigurationManager = roleConfigurationManager;
            this.messageSenderSubservice = messageSenderSubservice;
            this.messageReceiverSubservice = messageReceiverSubservice;
            this.messageCreationSubservice = messageCreationSubservice;
        }

        public async Task<IEnumerable<Guid>> CreateAutomaticMessageCopies(IEnumerable<Guid> messageIds)
        {
            var createdMessageIds = new List<Guid>();
            var ids = messageIds?.ToList() ?? [];
            if (ids.Count == 0)
            {
                return createdMessageIds;
            }

            var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
            var idsOfAutomaticCopyRoles = roleConfigurations
                .Where(r => r.Value.Functions.HasFlag(RoleFunctionEnum.AutomaticCopy))
                .Select(r => r.Key)
                .ToList();

            if (idsOfAutomaticCopyRoles.Count == 0)
            {
                return createdMessageIds;
            }

            var messages = await messageRepository.GetAll()
                .Include(m => m.Attachments)
                .Include(m => m.Sender)
                .Include(m => m.Receiver)
                .Where(m => ids.Contains(m.Id))
                .ToListAsync();

            foreach (var message in messages)
            {
                var copyRoleIds = idsOfAutomaticCopyRoles
                    .Where(roleId => roleId != message.Receiver?.RoleId && roleId != message.Sender?.RoleId)
                    .ToList();

                if (copyRoleIds.Count == 0)
                {
                    continue;
                }

                var messageSender = await messageSenderSubservice.CreateMessageSender(new CreateMessageSenderDto
                {
                    RoleId = message.Sender?.RoleId,
                    DepartmentId = message.Sender?.DepartmentStationId,
                    Text = message.Sender?.Text ?? string.Empty,
                    MissionId = message.Sender?.MissionId,
                });

                foreach (var roleId in copyRoleIds)
                {
                    var receivers = await messageReceiverSubservice.CreateMatchingMessageReceivers(new CreateMessageReceiversDto
                    {
                        RoleId = roleId,
                        DepartmentId = message.Receiver?.DepartmentStationId,
                        MissionId = message.MissionId,
                        IsAutomaticCopy = true
                    });

                    foreach (var receiver in receivers)
                    {
                        var messageDto = new MessageDto
                        {
                            MessageGroupKey = message.MessageGroupKey,
                            Receiver = receiver,
                            Sender = messageSender,
                            Attachments = message.Attachments.Select(a => new MessageAttachmentDto
                            {
                                DocumentArchiveFileId = a.DocumentArchiveFileId,
                                FileCategory = a.FileCategory,
                                Name = a.Name,
                            }).ToList(),
                            Accuracy = message.Accuracy,
                            DateReminder = message.DateReminder,
                            Direction = message.Direction,
                            MapAddress = message.MapAddress,
                            MapLatitude = message.MapLatitude,
                            MapLongitude = message.MapLongitude,
                            MessageSubTypeId = message.MessageSubTypeId,
                            MessageTypeId = message.MessageTypeId,
                            MissionId = message.MissionId,
                            RelatedMissionId = message.RelatedMissionId,
                            CrmTaskId = message.CrmTaskId,
                            Priority = message.Priority,
                            Status = message.Status,
                            Text = message.Text,
                            TransportWay = message.TransportWay,
                            ParentMessageId = message.Id,
                            CreatedBy = message.CreatedBy,
                        };

                        createdMessageIds.Add(await messageCreationSubservice.CreateMessage(message.Category, messageDto));
                    }
                }
            }

            return createdMessageIds;
        }
    }
}
