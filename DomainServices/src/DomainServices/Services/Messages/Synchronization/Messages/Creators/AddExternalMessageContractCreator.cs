/*
 * Builds the contract that passes a stored message on to another side, and records how the message
 * was created in the message synchronization context. It first reads the message with its sender
 * and receiver texts and its attachment file ids. It then downloads every attachment and adds
 * creation data for the message and for its earliest history record to the context. When no shared
 * scope is open, the provider returns a new context on each call.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Synchronization.Messages.Creators
{
    /// <summary>
    /// Vytvoření kontraktu s daty předávané zprávy.
    /// </summary>
    internal class AddExternalMessageContractCreator : IAddExternalMessageContractCreator
    {
        /// <summary>
        /// The message is queried by id with Sender and Receiver included, so their Text values
        /// come back in the same query.
        /// </summary>
        private readonly IRepository<Message> messageRepository;
        /// <summary>
        /// Only the earliest history record of the message is read from here, and it feeds the
        /// context.
        /// </summary>
        private readonly IRepository<MessageHistory> messageHistoryRepository;
        private readonly IRepository<MessageReceiver> messageReceiverRepository;
        /// <summary>
        /// Supplies the context that collects creation information for the message and its history.
        /// </summary>
        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
        /// <summary>
        /// Fetches attachment contents by their document archive file id.
        /// </summary>
        private readonly IMessageAttachmentService messageAttachmentService;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="messageRepository">Repository zpráv.</param>
        /// <param name="messageHistoryRepository">Repository historie zpráv.</param>
        /// <param name="messageReceiverRepository">Repository příjemce zpráv.</param>
        /// <param name="messageSynchronizationContextProvider">Provider kontextu synchronizace zpráv.</param>
        /// <param name="messageAttachmentService">Service pro práci s přílohami zpráv.</param>
        public AddExternalMessageContractCreator(IRepository<Message> messageRepository, 
            IRepository<MessageHistory> messageHistoryRepository,
            IRepository<MessageReceiver> messageReceiverRepository,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
            IMessageAttachmentService messageAttachmentService)
        {
            this.messageRepository = messageRepository;
            this.messageHistoryRepository = messageHistoryRepository;
            this.messageReceiverRepository = messageReceiverRepository;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
            this.messageAttachmentService = messageAttachmentService;
        }

        /// <inheritdoc />
        public async Task<AddExternalMessageContract> Create(Guid messageId)
        {
            // Načtení potřebných dat.
            var addMessageData = await messageRepository.GetMany(x => x.Id == messageId)
                                                        .Include(x => x.Sender)
                                                        .Include(x => x.Receiver)
                                                        .Select(x => new
                                                        {
                                                            Message = x,
                                                            Receiver = x.Receiver.Text,
                                                            Sender = x.Sender.Text,
                                                            FileIdsOfAttachments = x.Attachments.Select(x => x.DocumentArchiveFileId)
                                                        }).SingleOrDefaultAsync();

            // Načtení příloh zprávy.
            List<DownloadResultContract> attachments = new();
            // A message with messageId must exist, because SingleOrDefaultAsync yields null
            // otherwise. Downloads run one at a time, each awaited before the next, so the list
            // keeps the order of the file ids. A message without attachments gives an empty list.
            foreach (var fileId in addMessageData.FileIdsOfAttachments)
            {
                attachments.Add(await messageAttachmentService.DownloadAttachment(new FileLocationContract() { FileId = fileId }));
            }

            // Načtení potřebných dat pro vytvoření kontextu.
            var context = messageSynchronizationContextProvider.GetContext();
            // The loaded message entity is handed to the context as the creation information of
            // the message.
            context.AddMessageCreationInformation(addMessageData.Message);
            // Ordering by DateCreated and taking the first picks the earliest record. For example,
            // of records created at t1 < t2 it takes t1. At least one record must exist, since
            // historyData is used without a null check.
            var historyData = await messageHistoryRepository.GetMany(x => x.MessageId == messageId)
                                                            .OrderBy(x => x.DateCreated)
                                                            .FirstOrDefaultAsync();
            // The history record's id, role, creation time and site are recorded together with the
            // mission id of the message. The contract built next uses Normal when the message has
            // no priority, and maps each download's MimeType, Name and Content onto a form file.
            context.AddMessageHistoryCreationInformation(historyData.Id, historyData.RoleId, historyData.DateCreated, historyData.SiteId, addMessageData.Message.MissionId);

            // Vytvoření kontraktu.
            return new AddExternalMessageContract()
            {
                Text = addMessageData.Message.Text,
                Priority = addMessageData.Message.Priority ?? MessagePriorityEnum.Normal,
                Receiver = addMessageData.Receiver,
                Sender = addMessageData.Sender,
                Attachments = attachments.Select(x => new FormFileContract()
                {
                    ContentType = x.MimeType,
                    FileName = x.Name,
                    Data = x.Content
                }).ToList()
            };
        }
    }
}
