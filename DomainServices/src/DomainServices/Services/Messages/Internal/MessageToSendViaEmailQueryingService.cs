/*
 * Builds the list of email messages waiting to be sent. It loads every message whose transport way
 * is Email and whose status is ToSend, projecting receiver, sender, type and attachment fields in
 * one query. For each message it then downloads the attachments, looks up the parent message for a
 * reply id and subject, and picks one receiver address. A download failure is logged and leaves
 * that message with no attachments rather than failing the whole call. Nothing is written back
 * here, so the messages keep their ToSend status.
 */
using Common;
using Common.Attributes;
using Common.Enums.EntityEnums;
using Common.Logging;
using Common.Roles;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal
{
    public class MessageToSendViaEmailQueryingService : IMessageToSendViaEmailQueryingService
    {
        /// <summary>
        /// Serves both the main projection query and the per-message parent lookups.
        /// </summary>
        private readonly IRepository<Message> messageRepository;
        private readonly IMessageAttachmentService messageAttachmentService;
        private readonly IDocumentArchiveFileService documentArchiveFileService;
        private readonly ILogger logger;

        public MessageToSendViaEmailQueryingService(
            IRepository<Message> messageRepository,
            IMessageAttachmentService messageAttachmentService,
            IDocumentArchiveFileService documentArchiveFileService,
            ILogger logger)
        {
            this.messageRepository = messageRepository;
            this.messageAttachmentService = messageAttachmentService;
            this.documentArchiveFileService = documentArchiveFileService;
            this.logger = logger;
        }

        /// <summary>
        /// Returns one contract per matching message. Each message costs one awaited attachment
        /// batch and one extra synchronous parent query, so the work grows linearly with the number
        /// of pending messages.
        /// </summary>
        public async Task<List<MessageToSendViaEmailContract>> GetMessagesToSendViaEmail()
        {
            // The projection replaces missing names and emails with empty strings and a missing
            // priority with Normal. A missing parent becomes Guid.Empty, so later code gets values
            // instead of nulls. The role functions are cast to long? so that a receiver with no
            // role can come back as null.
            var messages = await messageRepository.GetMany(x => x.TransportWay == MessageTransportWayEnum.Email
                                                           && x.Status == MessageStatusEnum.ToSend)
                                                  .Select(x => new
                                                  {
                                                      x.Id,
                                                      x.Text,
                                                      MessageTypeName = x.MessageType.Name ?? string.Empty,
                                                      JobTypeName = x.MessageSubType.Name ?? string.Empty,
                                                      ReceiverRoleOutboxEmail = x.Receiver.Role.OutboxEmail ?? string.Empty,
                                                      ReceiverRoleFunctions = (long?)x.Receiver.Role.Functions,
                                                      ReceiverMissionResourceEmail = x.Receiver.MissionResource.Email ?? string.Empty,
                                                      ReceiverOrganogramAreaEmail = x.Receiver.OrganogramArea.Email ?? string.Empty,
                                                      ReceiverText = x.Receiver.Text ?? string.Empty,
                                                      IsCcReceiver = x.Receiver.IsCC,
                                                      Priority = x.Priority ?? MessagePriorityEnum.Normal,
                                                      ParentMessageId = x.ParentMessageId ?? Guid.Empty,
                                                      SenderRoleName = x.Sender.Role.Name ?? string.Empty,
                                                      SenderDepartmentAbbreviation = x.Sender.DepartmentStation.Abbreviation,
                                                      x.Category,
                                                      x.ExternalId,
                                                      x.LocalNumber,
                                                      x.GlobalNumber,
                                                      x.CreatorDepartmentStationId,
                                                      Attachments = x.Attachments.Select(a => new MessageAttachmentDto
                                                      {
                                                          Name = a.Name,
                                                          FileCategory = a.FileCategory,
                                                          DocumentArchiveFileId = a.DocumentArchiveFileId
                                                      })
                                                  }).ToListAsync();

            var result = new List<MessageToSendViaEmailContract>();

            foreach (var message in messages)
            {
                var attachmentContracts = await GetAttachmentContracts(message.Attachments);
                // A receiver without role functions falls back to None, and None is still passed
                // on to GetReceiverAddress as a value.
                var functions = RoleFunctionEnum.None;

                if (message.ReceiverRoleFunctions != null)
                {
                    functions = (RoleFunctionEnum)message.ReceiverRoleFunctions;
                }

                // When the message has no parent, the id is Guid.Empty; a null result leaves
                // Subject null and ExternalReplyId to the message's own ExternalId.
                var parentInfo = GetParentInfo(message.ParentMessageId);

                // ExternalReplyId prefers the message's own ExternalId and only takes the parent's
                // when that is null.
                result.Add(new MessageToSendViaEmailContract
                {
                    Id = message.Id,
                    Text = message.Text,
                    MessageTypeName = message.MessageTypeName,
                    JobTypeName = message.JobTypeName,
                    ReceiverAddress = GetReceiverAddress(message.ReceiverText,
                                                         message.ReceiverRoleOutboxEmail,
                                                         message.ReceiverMissionResourceEmail,
                                                         message.ReceiverOrganogramAreaEmail,
                                                         functions),
                    IsCcReceiver = message.IsCcReceiver,
                    Priority = message.Priority,
                    ParentMessageId = message.ParentMessageId,
                    SenderRoleName = message.SenderRoleName,
                    SenderDepartmentAbbreviation = message.SenderDepartmentAbbreviation,
                    Category = message.Category,
                    Attachments = attachmentContracts,
                    ExternalReplyId = message.ExternalId ?? parentInfo?.ExternalId,
                    Subject = parentInfo?.Subject,
                    GlobalNumber = message.GlobalNumber,
                    LocalNumber = message.LocalNumber,
                    CreatorDepartmentStationId = message.CreatorDepartmentStationId
                });
            }

            return result;
        }

        /// <summary>
        /// Fetches only the parent's ExternalId and Text with a synchronous FirstOrDefault. The
        /// subject is the text before the first newline, so "Fire alarm\nBuilding 3" gives "Fire
        /// alarm". Text without a newline gives a null subject, not the whole text.
        /// </summary>
        private (string ExternalId, string? Subject)? GetParentInfo(Guid parentMessageId)
        {
            var parent = messageRepository.GetMany(n => n.Id == parentMessageId)
                                          .Select(n => new { n.ExternalId, n.Text })
                                          .FirstOrDefault();

            if (parent == null)
            {
                return null;
            }

            string? subject = null;

            // The subject is only taken when a newline exists, because IndexOf would return -1
            // otherwise and Substring would throw.
            if (parent.Text.Contains('\n'))
            {
                subject = parent.Text.Substring(0, parent.Text.IndexOf('\n'));
            }

            return (parent.ExternalId, subject);
        }

        /// <summary>
        /// Converts the projected attachment rows into name/data contracts by downloading each
        /// file. It returns an empty sequence when there is nothing to download or when any
        /// download throws.
        /// </summary>
        private async Task<IEnumerable<MessageAttachmentToSendViaEmailContract>> GetAttachmentContracts(IEnumerable<MessageAttachmentDto> attachments)
        {
            try
            {
                // Skips the file services entirely when IsNullOrEmpty reports no attachments.
                if (attachments.IsNullOrEmpty())
                {
                    return Enumerable.Empty<MessageAttachmentToSendViaEmailContract>();
                }

                // All downloads for one message run concurrently. Task.WhenAll keeps results in
                // input order, and if any single download fails the exception lands in the catch
                // below.
                return (await Task.WhenAll(attachments.Select(async attachment => await GetDownloadedAttachment(attachment))))
                       .Select(attachment => new MessageAttachmentToSendViaEmailContract
                       {
                           Name = attachment.Name,
                           Data = attachment.Content
                       });
            }
            catch (Exception ex)
            {
                // The whole attachment set of this message is dropped, but the message itself is
                // still returned and sent without attachments.
                logger.Error(ex);
                return Enumerable.Empty<MessageAttachmentToSendViaEmailContract>();
            }
        }

        /// <summary>
        /// Chooses the download service by file category. Both branches pass DocumentArchiveFileId
        /// as the FileId. Any other category throws, which GetAttachmentContracts catches and logs.
        /// </summary>
        private async Task<DownloadResultContract> GetDownloadedAttachment(MessageAttachmentDto attachment)
        {
            return
                attachment.FileCategory switch
                {
                    FileCategoryEnum.MessageAttachment => await messageAttachmentService.DownloadAttachment(new FileLocationContract { FileId = attachment.DocumentArchiveFileId }),
                    FileCategoryEnum.DocumentArchive => await documentArchiveFileService.DownloadFile(new FileLocationContract { FileId = attachment.DocumentArchiveFileId }),
                    _ => throw new Exception("Not supported file category."),
                };
        }

        /// <summary>
        /// Roles flagged as external, external-via-email or internal always use the role's outbox
        /// email, even when it is an empty string. Otherwise the address is the first non-empty
        /// value among the mission resource email, the organogram area email and the receiver text,
        /// or null when all three are empty. For example, with None flags, an empty mission
        /// resource email, an area email "a@x" and text "desk" the result is "a@x".
        /// </summary>
        private string GetReceiverAddress(string receiverText,
                                          string receiverRoleOutboxEmail,
                                          string receiverMissionResourceEmail,
                                          string receiverOrganogramAreaEmail,
                                          RoleFunctionEnum? receiverRoleFunctions)
        {
            if (receiverRoleFunctions != null)
            {
                // RoleFunctions exposes the individual flags of the combined enum value as the
                // properties checked below.
                var functions = new RoleFunctions((RoleFunctionEnum)receiverRoleFunctions);

                if (functions.ExternalRole || functions.ExternalUserViaEmailRole || functions.InternalRole)
                {
                    return receiverRoleOutboxEmail;
                }
            }

            // The order of this array sets the priority of the fallbacks.
            return new string?[] { receiverMissionResourceEmail, receiverOrganogramAreaEmail, receiverText }
                   .Where(x => !string.IsNullOrEmpty(x))
                   .FirstOrDefault();
        }
    }
}
