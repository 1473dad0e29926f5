/*
 * Builds the message-related synchronization events for one mission, either as a full snapshot or,
 * when a date is given, only for rows modified since then. CreateEvents loads messages, planned
 * messages, message relations and message numbers in that order. Each row is serialized to JSON
 * with one shared settings object and wrapped in an AddInitalMessageContract tagged with its kind.
 * Every event uses Mission_Message_Initial_Add in the Mission_Message category. For messages and
 * planned messages, the two private helpers add one more event per stored attachment, carrying the
 * downloaded file bytes. The result is one flat list, ordered by category and, within each
 * category, by database insertion time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Messages;
using DomainModel.Entitites.Messages;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Security.Roles;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using DomainModel.Entitites;
using Common.Enums.EntityEnums;
using Contracts.Messages;
using DomainServices.Interfaces;
using JsonConverters;

namespace DomainServices.Services.Synchronization.Creators {
    public class MissionMessagesSynchronizationEventCreator : BaseMissionSynchronizationEventCreator, ISynchronizationMissionEventCreator {
        private readonly IRepository<MessageNumber> messageNumberRepository;
        private readonly IMessageAttachmentService messageAttachmentService;
        private readonly IRepository<MessageRelation> messageRelationRepository;
        private readonly IRepository<PlannedMessage> plannedMessageRepository;
        private readonly IRepository<Message> messageRepository;
        private readonly IMasterEventStorage eventsProvider;

        /// <summary>
        /// Only the last four dependencies go to the base creator; the message-specific
        /// repositories, the attachment service and the event storage are kept in the fields above.
        /// </summary>
        public MissionMessagesSynchronizationEventCreator(
          IRepository<MessageNumber> messageNumberRepository,
          IMessageAttachmentService messageAttachmentService,
          IRepository<MessageRelation> messageRelationRepository,
          IRepository<PlannedMessage> plannedMessageRepository,
          IRepository<Message> messageRepository,
          IMasterEventStorage eventsProvider,
          IRepository<Role> rolesRepository,
          IRepository<User> usersRepository,
          IRepository<Mission> missionsRepository,
          IRoleConfigurationManager roleConfigurationManager)
        : base(rolesRepository, usersRepository, missionsRepository, roleConfigurationManager) {
            this.messageNumberRepository = messageNumberRepository;
            this.messageAttachmentService = messageAttachmentService;
            this.messageRelationRepository = messageRelationRepository;
            this.plannedMessageRepository = plannedMessageRepository;
            this.messageRepository = messageRepository;
            this.eventsProvider = eventsProvider;
        }

        public int Order => 9;

        /// <summary>
        /// Returns the message's own event first, then one event per attachment, all keyed by
        /// item.Id and item.SiteId. A message with two attachments yields three events: message,
        /// attachment, attachment. An attachment that cannot be fetched stops the whole call,
        /// because nothing here catches errors from the attachment service.
        /// </summary>
        private async Task<List<BaseMissionSynchronizationEvent>> GetMessageEvents(
          Message item,
          JsonSerializerSettings settings,
          Guid missionId) {
            var events = new List<BaseMissionSynchronizationEvent>();
            var addMessageContract = new AddInitalMessageContract {
                JsonData = JsonConvert.SerializeObject(item, settings),
                Type = MessageTyeEnum.Message
            };
            // The context info list is always empty for these initial-add events.
            var infoList = new List<IMessageSynchronizationContextBaseInfoContract>();
            var messageContract = new SynchronizationMessageContract<AddInitalMessageContract>(addMessageContract, infoList);
            events.Add(new BaseMissionSynchronizationEvent(
                SynchronizationEventType.Mission_Message_Initial_Add,
                SynchronizationEventCategory.Mission_Message,
                missionId,
                messageContract,
                item.Id,
                item.SiteId));

            // Attachment metadata comes from the attachment service, not from the Attachments
            // collection included in the query, so the loop follows what that service reports for
            // item.Id.
            var attachments = await messageAttachmentService.GetMessageAttachmentsMetadata(item.Id);
            foreach (var attachment in attachments.Files) {
                // Each file is downloaded inside the loop and awaited in turn, so attachments are
                // fetched one after another and their full content is held in memory as part of
                // the event.
                var downloadAttachment = await messageAttachmentService.DownloadAttachment(new FileLocationContract {
                    FileId = attachment.FileId,
                    ParentDirectoryPath = string.Empty
                });
                // MessageId links the attachment event back to its message; the file's metadata
                // goes into JsonData and its bytes into BinaryData.
                var addAttachmentContract = new AddInitalMessageContract {
                    MessageId = item.Id,
                    JsonData = JsonConvert.SerializeObject(attachment, settings),
                    Type = MessageTyeEnum.Attachment,
                    BinaryData = downloadAttachment.Content
                };
                var attachmentInfo = new List<IMessageSynchronizationContextBaseInfoContract>();
                var attachmentContract = new SynchronizationMessageContract<AddInitalMessageContract>(addAttachmentContract, attachmentInfo);
                events.Add(new BaseMissionSynchronizationEvent(
                    SynchronizationEventType.Mission_Message_Initial_Add,
                    SynchronizationEventCategory.Mission_Message,
                    missionId,
                    attachmentContract,
                    item.Id,
                    item.SiteId));
            }

            return events;
        }

        /// <summary>
        /// Same shape as GetMessageEvents but tagged as Planned: one event for the planned message,
        /// then one per attachment reported for its id.
        /// </summary>
        private async Task<List<BaseMissionSynchronizationEvent>> GetPlannedMessageEvents(
          PlannedMessage item,
          JsonSerializerSettings settings,
          Guid missionId) {
            var events = new List<BaseMissionSynchronizationEvent>();
            var addMessageContract = new AddInitalMessageContract {
                JsonData = JsonConvert.SerializeObject(item, settings),
                Type = MessageTyeEnum.Planned
            };
            var infoList = new List<IMessageSynchronizationContextBaseInfoContract>();
            var messageContract = new SynchronizationMessageContract<AddInitalMessageContract>(addMessageContract, infoList);
            events.Add(new BaseMissionSynchronizationEvent(
                SynchronizationEventType.Mission_Message_Initial_Add,
                SynchronizationEventCategory.Mission_Message,
                missionId,
                messageContract,
                item.Id,
                item.SiteId));

            var attachments = await messageAttachmentService.GetMessageAttachmentsMetadata(item.Id);
            foreach (var attachment in attachments.Files) {
                var downloadAttachment = await messageAttachmentService.DownloadAttachment(new FileLocationContract {
                    FileId = attachment.FileId,
                    ParentDirectoryPath = string.Empty
                });
                // Here no MessageId is set on the contract; the planned message's id reaches the
                // event only through the item.Id argument below.
                var addAttachmentContract = new AddInitalMessageContract {
                    JsonData = JsonConvert.SerializeObject(attachment, settings),
                    Type = MessageTyeEnum.Attachment,
                    BinaryData = downloadAttachment.Content
                };
                var attachmentInfo = new List<IMessageSynchronizationContextBaseInfoContract>();
                var attachmentContract = new SynchronizationMessageContract<AddInitalMessageContract>(addAttachmentContract, attachmentInfo);
                events.Add(new BaseMissionSynchronizationEvent(
                    SynchronizationEventType.Mission_Message_Initial_Add,
                    SynchronizationEventCategory.Mission_Message,
                    missionId,
                    attachmentContract,
                    item.Id,
                    item.SiteId));
            }

            return events;
        }

        /// <summary>
        /// With dateFrom null, every row of the mission in each of the four groups is emitted; with
        /// a value, only rows whose DateModified is at or after it. The order of groups matters to
        /// consumers: messages come before the relations and numbers that reference them.
        /// </summary>
        public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(
          Guid missionId,
          DateTime? dateFrom,
          bool forExport = false) {
            // The includes eager-load the sender, receiver, task and attachments so these related
            // records appear in the serialized JSON of each message.
            IQueryable<Message> messages = messageRepository.GetMany(m => m.MissionId == missionId)
                .Include(m => m.Attachments)
                .Include(m => m.CrmTask)
                .Include(m => m.Sender)
                .Include(m => m.Receiver);
            var events = new List<BaseMissionSynchronizationEvent>();
            // The comparison is inclusive: a row modified exactly at dateFrom is still sent.
            if (dateFrom.HasValue)
                messages = messages.Where(a => a.DateModified >= dateFrom.Value);

            // One settings instance serves every serialization in this call.
            // ReferenceLoopHandling.Ignore makes Json.NET skip a property that would loop back to
            // an object already being written, instead of throwing, which the included navigation
            // properties can cause.
            var settings = new JsonSerializerSettings {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                ContractResolver = new IgnoreJsonIgnoreContractResolver()
            };
            // Rows are materialized in insertion order before their attachments are fetched, so
            // the database reader is closed before the attachment calls begin.
            var data = (await messages.OrderBy(a => a.DateInsertedInDatabase).ToListAsync());
            foreach (var item in data) {
                events.AddRange(await GetMessageEvents(item, settings, missionId));
            }

            // Planned messages include their original and current sender and the receiver
            // collection, which become part of their JSON.
            IQueryable<PlannedMessage> plannedMessages = plannedMessageRepository.GetMany(m => m.MissionId == missionId)
                .Include(m => m.Attachments)
                .Include(m => m.OriginalSender)
                .Include(m => m.CurrentSender)
                .Include(m => m.Receivers);
            if (dateFrom.HasValue)
                plannedMessages = plannedMessages.Where(a => a.DateModified >= dateFrom.Value);

            // Planned message events are appended after all message events, each still followed by
            // its own attachment events.
            var plannedData = (await plannedMessages.OrderBy(a => a.DateInsertedInDatabase).ToListAsync());
            foreach (var item in plannedData) {
                events.AddRange(await GetPlannedMessageEvents(item, settings, missionId));
            }

            // Relations
            var Ids = await messageRepository.GetMany(m => m.MissionId == missionId).Select(a => a.Id).ToListAsync();
            // Relations and numbers are keyed to every message of the mission, so with dateFrom
            // set a relation or number changed after it is sent even when its message was not;
            // both point at messages only, so planned messages contribute no ids here.
            var relation = messageRelationRepository.GetMany(m => Ids.Contains(m.MessageId));
            if (dateFrom.HasValue)
                relation = relation.Where(a => a.DateModified >= dateFrom.Value);
            var relationData = (await relation.OrderBy(a => a.DateInsertedInDatabase).ToListAsync());
            // Relations carry no attachments, so each one yields exactly one event keyed by the
            // relation's own id and site.
            foreach (var item in relationData) {
                var addMessageContract = new AddInitalMessageContract {
                    JsonData = JsonConvert.SerializeObject(item, settings),
                    Type = MessageTyeEnum.Relation
                };
                var infoList = new List<IMessageSynchronizationContextBaseInfoContract>();
                var messageContract = new SynchronizationMessageContract<AddInitalMessageContract>(addMessageContract, infoList);
                events.Add(new BaseMissionSynchronizationEvent(
                    SynchronizationEventType.Mission_Message_Initial_Add,
                    SynchronizationEventCategory.Mission_Message,
                    missionId,
                    messageContract,
                    item.Id,
                    item.SiteId));
            }

            // Numbers are filtered the same way as relations: by the mission's message ids, then
            // by DateModified when dateFrom is set.
            var numbers = messageNumberRepository.GetMany(m => Ids.Contains(m.MessageId));
            if (dateFrom.HasValue)
                numbers = numbers.Where(a => a.DateModified >= dateFrom.Value);
            var numbersData = (await numbers.OrderBy(a => a.DateInsertedInDatabase).ToListAsync());
            // Each number yields one Number-tagged event keyed by the number row's id, not by the
            // message it belongs to.
            foreach (var item in numbersData) {
                var addMessageContract = new AddInitalMessageContract {
                    JsonData = JsonConvert.SerializeObject(item, settings),
                    Type = MessageTyeEnum.Number
                };
                var infoList = new List<IMessageSynchronizationContextBaseInfoContract>();
                var messageContract = new SynchronizationMessageContract<AddInitalMessageContract>(addMessageContract, infoList);
                events.Add(new BaseMissionSynchronizationEvent(
                    SynchronizationEventType.Mission_Message_Initial_Add,
                    SynchronizationEventCategory.Mission_Message,
                    missionId,
                    messageContract,
                    item.Id,
                    item.SiteId));
            }

            // The caller receives messages with their attachments, planned messages with theirs,
            // then relations, then numbers, in that order.
            return events;
        }
    }
}
