/*
 * Deletes a planned message that belongs to a given mission, either by marking it with a delete
 * date or by removing it and its attachments, receivers and senders. DeletePlannedMessage checks
 * the caller's active role and access rights, loads the message and then hands it to the hard or
 * soft path. The hard path deletes all database rows in one transaction and then removes the
 * attachment files from the document archive. Both paths record the modification in the shared
 * message synchronization context.
 */
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal
{
    internal class PlannedMessageDeletingSubservice : IPlannedMessageDeletingSubservice
    {
        private readonly IPlannedMessageAccessingSubservice plannedMessageAccessingSubservice;

        private readonly IRepository<PlannedMessage> plannedMessageRepository;

        private readonly IRepository<PlannedMessageAttachment> plannedMessageAttachmentRepository;

        private readonly IRepository<PlannedMessageReceiver> plannedMessageReceiverRepository;

        private readonly IRepository<PlannedMessageSender> plannedMessageSenderRepository;

        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        private readonly IUserSessionManager userSessionManager;

        private readonly IMessageOperationContext messageOperationContext;

        private readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory;

        private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

        public PlannedMessageDeletingSubservice(
            IPlannedMessageAccessingSubservice plannedMessageAccessingSubservice,
            IRepository<PlannedMessage> plannedMessageRepository,
            IRepository<PlannedMessageAttachment> plannedMessageAttachmentRepository,
            IRepository<PlannedMessageReceiver> plannedMessageReceiverRepository,
            IRepository<PlannedMessageSender> plannedMessageSenderRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IUserSessionManager userSessionManager,
            IMessageOperationContext messageOperationContext,
            IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory,
            IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
        {
            this.plannedMessageAccessingSubservice = plannedMessageAccessingSubservice;
            this.plannedMessageRepository = plannedMessageRepository;
            this.plannedMessageAttachmentRepository = plannedMessageAttachmentRepository;
            this.plannedMessageReceiverRepository = plannedMessageReceiverRepository;
            this.plannedMessageSenderRepository = plannedMessageSenderRepository;
            this.dataContextProvider = dataContextProvider;
            this.userSessionManager = userSessionManager;
            this.messageOperationContext = messageOperationContext;
            this.fileCategoryDocumentArchiveFactory = fileCategoryDocumentArchiveFactory;
            this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        }

        public async Task<bool> DeletePlannedMessage(DeletePlannedMessageContract deletePlannedMessageContract)
        {
            // Both shared scopes are opened first and disposed when the method returns, so the
            // helper methods run inside them.
            using var messageSynchronizationContextScope = this.messageSynchronizationContextProvider.CreateSharedScope();
            using var dbContextScope = this.dataContextProvider.CreateSharedDataContextScope();

            if (deletePlannedMessageContract == null)
            {
                throw new ArgumentNullException(nameof(deletePlannedMessageContract));
            }

            var currentUserSession = await userSessionManager.GetCurrentUserSession();

            // When GetContext(false) returns null, the comparison null == false is false and the
            // role check is skipped. The check runs only when a context exists and is not handling
            // a synchronization event.
            if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false)
            {
                // If RoleId is null, .Value throws InvalidOperationException.
                if (!currentUserSession.HasActiveRole(deletePlannedMessageContract.RoleId!.Value))
                {
                    throw new ForbiddenOperationException();
                }
            }

            // The mission filter means an id from another mission is treated as not found. The
            // sender includes are needed because the hard path deletes both sender entities.
            // SingleOrDefaultAsync throws if more than one row matches.
            var plannedMessage = await this.plannedMessageRepository
                .GetAll()
                .Include(m => m.CurrentSender)
                .Include(m => m.OriginalSender)
                .Where(m => m.Id == deletePlannedMessageContract.PlannedMessageId)
                .Where(m => m.MissionId == deletePlannedMessageContract.MissionId)
                .SingleOrDefaultAsync();

            // A missing message returns false instead of throwing, so callers can tell "not found"
            // apart from "deleted".
            if (plannedMessage == null)
            {
                return false;
            }

            // The access check uses the same guard as the role check, so it too is skipped when
            // there is no context or a synchronization event is being handled.
            if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false
                && !await this.plannedMessageAccessingSubservice.CanAccessMessage(
                    deletePlannedMessageContract.RoleId!.Value,
                    plannedMessage))
            {
                throw new ForbiddenOperationException();
            }

            if (deletePlannedMessageContract.IsHardDelete)
            {
                return await this.HardDeleteOfPlannedMessage(
                    plannedMessage, deletePlannedMessageContract.IdsToSkipDeletionFromDocumentArchive);
            }

            return await this.SoftDeleteOfPlannedMessage(plannedMessage);
        }

        private async Task<bool> HardDeleteOfPlannedMessage(
            PlannedMessage plannedMessage, IEnumerable<Guid> idsToSkipDeletionFromDocumentArchive)
        {
            // The message returned here replaces the loaded one for the rest of the method.
            plannedMessage = this.messageSynchronizationContextProvider.GetContext(true)
                .ApplyTemplateIfNecessary(plannedMessage);
            // Attachment ids and archive file ids are read before the transaction so the archive
            // file ids are still known after the attachment rows are gone.
            var attachments = await this.GetPlannedMessageAttachmentsInfo(plannedMessage.Id);

            // Attachments and receivers are deleted before the message, and the senders after it.
            // If CommitAsync is not reached, none of these deletions are committed.
            using (var transactionScope = this.dataContextProvider.CreateTransactionScope())
            {
                await this.DeletePlannedMessageAttachments(plannedMessage, attachments);
                await this.DeletePlannedMessageReceivers(plannedMessage);
                await this.DeletePlannedMessageWithSenders(plannedMessage);

                await transactionScope.CommitAsync();
            }

            // A null skip list is treated as empty, so every attachment file is deleted from the
            // archive.
            idsToSkipDeletionFromDocumentArchive ??= new List<Guid>();
            // This runs after the commit, so a failure here leaves the database rows deleted and
            // the files in place. Example: attachment files F1 and F2 with skip list [F2] deletes
            // only F1.
            await this.DeletePlannedMessageAttachmentsFromDocumentArchive(
                attachments.Where(x => !idsToSkipDeletionFromDocumentArchive.Contains(x.DocumentArchiveFileId)));

            // This is recorded only after both the database and the archive deletions have
            // completed without throwing.
            this.messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(
                plannedMessage.Id,
                DateTime.UtcNow,
                typeof(PlannedMessage),
                plannedMessage.SiteId,
                plannedMessage.MissionId);

            return true;
        }

        /// <summary>
        /// The row stays in the database and is only stamped with a UTC delete date. Related rows
        /// and archive files are left untouched.
        /// </summary>
        private async Task<bool> SoftDeleteOfPlannedMessage(PlannedMessage plannedMessage)
        {
            plannedMessage = this.messageSynchronizationContextProvider.GetContext(true)
                .ApplyTemplateIfNecessary(plannedMessage);

            plannedMessage.DeleteDate = DateTime.UtcNow;

            await this.plannedMessageRepository.UpdateAsync(plannedMessage);

            // Only the soft path raises this change event. The hard path records just the
            // synchronization modification.
            this.messageOperationContext.Add(
                new MissionMessageChangeInfoEvent(
                    plannedMessage.Id,
                    plannedMessage,
                    ActionTypeEnum.Delete, null));

            this.messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(
                plannedMessage.Id,
                DateTime.UtcNow,
                typeof(PlannedMessage),
                plannedMessage.SiteId,
                plannedMessage.MissionId);

            return true;
        }

        /// <summary>
        /// The loaded navigation collection is used when it is present. Otherwise stub entities are
        /// built that carry only the Id of each previously read attachment, which is enough for the
        /// repository to delete them by key.
        /// </summary>
        private async Task DeletePlannedMessageAttachments(PlannedMessage plannedMessage, IEnumerable<PlannedMessageAttachmentInfo> attachments)
        {
            if (plannedMessage.Attachments != null)
            {
                await this.plannedMessageAttachmentRepository.DeleteRangeAsync(plannedMessage.Attachments);
            }
            else
            {
                await this.plannedMessageAttachmentRepository.DeleteRangeAsync(attachments.Select(x => new PlannedMessageAttachment { Id = x.PlannedMessageAttachmentId }));
            }
        }

        /// <summary>
        /// The archive instance is chosen by the message attachment file category. Every file is
        /// passed in a single call, even when the array is empty.
        /// </summary>
        private async Task DeletePlannedMessageAttachmentsFromDocumentArchive(IEnumerable<PlannedMessageAttachmentInfo> attachments)
        {
            var documentArchive = await this.fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);
            await documentArchive.DeleteFiles(attachments.Select(x => new FileLocationDto(x.DocumentArchiveFileId)).ToArray());
        }

        private async Task DeletePlannedMessageReceivers(PlannedMessage plannedMessage)
        {
            if (plannedMessage.Receivers != null)
            {
                await this.plannedMessageReceiverRepository.DeleteRangeAsync(plannedMessage.Receivers);
            }
            else
            {
                // Without a loaded Receivers collection, only the ids are queried, and stub
                // entities carrying just those ids are deleted.
                var idsOfPlannedMessageReceivers = await this.plannedMessageReceiverRepository
                    .GetMany(x => x.PlannedMessageId == plannedMessage.Id)
                    .Select(x => x.Id)
                    .ToListAsync();

                await this.plannedMessageReceiverRepository
                    .DeleteRangeAsync(idsOfPlannedMessageReceivers.Select(id => new PlannedMessageReceiver { Id = id }));
            }
        }

        /// <summary>
        /// Both senders are deleted after the message row, using the entities loaded through the
        /// includes in DeletePlannedMessage.
        /// </summary>
        private async Task DeletePlannedMessageWithSenders(PlannedMessage plannedMessage)
        {
            await this.plannedMessageRepository.DeleteAsync(plannedMessage);
            await this.plannedMessageSenderRepository.DeleteRangeAsync(new[] { plannedMessage.CurrentSender, plannedMessage.OriginalSender });
        }

        /// <summary>
        /// The query projects only the two ids, not full attachment entities.
        /// </summary>
        private async Task<List<PlannedMessageAttachmentInfo>> GetPlannedMessageAttachmentsInfo(Guid plannedMessageId)
        {
            var attachments = await this.plannedMessageAttachmentRepository
                .GetMany(x => x.PlannedMessageId == plannedMessageId)
                .Select(x => new PlannedMessageAttachmentInfo
                {
                    PlannedMessageAttachmentId = x.Id,
                    DocumentArchiveFileId = x.DocumentArchiveFileId,
                })
                .ToListAsync();
            return attachments;
        }

        /// <summary>
        /// Holds the attachment row id for the database delete and the archive file id for the
        /// archive delete.
        /// </summary>
        protected class PlannedMessageAttachmentInfo
        {
            public Guid PlannedMessageAttachmentId { get; set; }

            public Guid DocumentArchiveFileId { get; set; }
        }
    }
}
