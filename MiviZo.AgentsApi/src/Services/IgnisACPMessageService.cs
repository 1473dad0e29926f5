/*
 * Stores messages from an external feed against the mission whose external id matches, and records
 * the feed offset after each message it handles. A static semaphore serializes SaveMessage across
 * all instances, so the lookups and the insert for one message never interleave with another. Each
 * call loads the settings, a message type, the mission and the newest stored message with the same
 * external id. It stops early when the mission or the settings are missing and skips a redelivery
 * whose modification date is unchanged. Otherwise it adds a new message that points to the
 * previous version and then saves the offset.
 */
using MiviZo.AgentsApi.Contracts.Message;
using MiviZo.AgentsApi.Interfaces;
using Common.Enums.EntityEnums;
using Contracts.Messages;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace MiviZo.AgentsApi.Services
{
    public class IgnisACPMessageService : IIgnisACPMessageService
    {
        private readonly IUserSessionManager userSessionManager;
        private readonly IMessageService messageService;
        private readonly IMessageCreationSubservice messageCreationSubservice;
        private readonly IRepository<Mission> missionRepository;
        private readonly IRepository<MessageType> messageTypeRepository;
        private readonly IIgnisOffsetService ignisOffsetService;
        private readonly IRepository<Message> messageRepository;
        private readonly ISiteSettingsProvider siteSettingsProvider;

        public IgnisACPMessageService(IMessageService messageService, IMessageCreationSubservice messageCreationSubservice, IIgnisOffsetService ignisOffsetService, IRepository<Mission> missionRepository, IRepository<Message> messageRepository, IRepository<MessageType> messageTypeRepository, IUserSessionManager userSessionManager, ISiteSettingsProvider siteSettingsProvider)
        {
            this.messageService = messageService;
            this.messageCreationSubservice = messageCreationSubservice;
            this.ignisOffsetService = ignisOffsetService;
            this.missionRepository = missionRepository;
            this.messageTypeRepository = messageTypeRepository;
            this.userSessionManager = userSessionManager;
            this.messageRepository = messageRepository;
            this.siteSettingsProvider = siteSettingsProvider;
        }

        public async Task<IgnisACPMessageUpdateResponseContract> SaveMessage(IgnisACPMessageContract contract)
        {
            // The wait happens before the try, and the null check sits inside it, so even a null
            // contract releases the semaphore in finally.
            await semaphoreSlim.WaitAsync();
            try
            {
                if (contract == null)
                {
                    throw new ArgumentNullException(nameof(contract));
                }

                // The settings are read again on every call, so changes take effect for the next
                // message.
                IgnisACPSettings ignisACPSettings = await siteSettingsProvider.GetValueAsync(s => s.IgnisACPSettings);
                Guid? id = default;
                // The first message type the repository returns is used, with no filter, and if
                // there is none the message gets a null MessageTypeId.
                var messageType = await messageTypeRepository.GetFirstOrDefaultAsync();
                var mission = await missionRepository.GetMany(x => x.ExternalId == contract.MissionExternalId).FirstOrDefaultAsync();
                // When several versions share an external id, the one with the latest
                // ExternalDateModified is taken as the previous version.
                var existingMessage = await messageRepository.GetMany(s => s.ExternalId == contract.MessageExternalId).OrderByDescending(s => s.ExternalDateModified).FirstOrDefaultAsync();

                // This failure path returns before SaveOffset, so the stored offset does not move
                // past this message.
                if (mission is null || ignisACPSettings is null)
                {
                    return new IgnisACPMessageUpdateResponseContract
                    {
                        Success = false
                    };
                }

                // An unchanged redelivery of a stored message is skipped; its offset is still saved.
                if (existingMessage != null && existingMessage.ExternalDateModified == contract.DateModified)
                {
                    await ignisOffsetService.SaveOffset(contract.Offset);
                    return new IgnisACPMessageUpdateResponseContract
                    {
                        Success = true,
                        Id = existingMessage.Id,
                    };
                }

                // ParentMessageId chains versions: if a message stored with date T1 arrives again
                // with date T2, a new row is added whose parent is the T1 row.
                var message = new MessageDto
                {
                    Text = contract.Text,
                    MessageTypeId = messageType?.Id,
                    MissionId = mission.Id,
                    Receiver = new TextMessageReceiverDto(ignisACPSettings.ReceiverName, false),
                    Status = MessageStatusEnum.Open,
                    ExternalDateModified = contract.DateModified,
                    ExternalId = contract.MessageExternalId,
                    ParentMessageId = existingMessage?.Id,
                    Sender = new MessageSenderDto { Text = ignisACPSettings.SenderName },
                    Direction = MessageDirectionEnum.Incoming,
                    TransportWay = MessageTransportWayEnum.System,
                    Priority = MessagePriorityEnum.Normal,
                    Accuracy = MessageAccuracyEnum.Content,
                    DateCreated = contract.DateCreated,
                };
                // The id is reset so that the DTO carries no id into AddApiMessage.
                message.Id = default;

                AddApiMessageContract messageCreationContract = new AddApiMessageContract
                {
                    MessageDto = message,
                    ReceiverName = ignisACPSettings.ReceiverName,
                    Category = MessageCategoryEnum.ExternalMessage
                };

                // The receiver name is passed both inside the DTO's receiver and on the creation
                // contract.
                var result = await messageService.AddApiMessage(messageCreationContract);
                id = result.Id;

                // The offset is saved only after the add has returned, so if the add throws, the
                // offset is left as it was.
                await ignisOffsetService.SaveOffset(contract.Offset);

                // Success depends only on whether AddApiMessage returned an id, and Id falls back
                // to the default Guid when it did not.
                return new IgnisACPMessageUpdateResponseContract
                {
                    Success = id != null,
                    Id = id ?? default,
                };

            }
            finally
            {
                semaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Being static, with a count of one, the semaphore lets at most one SaveMessage run at a
        /// time for all instances in the process.
        /// </summary>
        static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);
    }
}
