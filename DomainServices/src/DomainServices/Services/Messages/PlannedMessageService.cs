/*
 * Turns stored planned messages into real messages and deletes planned messages. It can also
 * return one planned message with its attachments' file metadata. Sending and deleting both run
 * inside a shared message-synchronization scope wrapped around a shared data-context scope. In
 * each, the work is done first and a synchronization event is published afterwards. Sending reads
 * the planned message with its attachments, receivers and senders, splits the receivers into main
 * and CC lists, and builds an AddMessageDto. It then passes that DTO to the message-adding
 * subservice under the caller's role.
 */
using System.Linq;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages;

internal class PlannedMessageService : IPlannedMessageService
{
	private readonly IRepository<PlannedMessage> plannedMessageRepository;

	private readonly IMessageAddingSubservice messageAddingSubservice;

	private readonly IUserSessionManager userSessionManager;

	private readonly IPlannedMessageAccessingSubservice plannedMessageAccessingSubservice;

	private readonly IPlannedMessageDeletingSubservice plannedMessageDeletingSubservice;

	private readonly IRepository<PlannedMessageAttachment> plannedMessageAttachmentRepository;

	private readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory;

	private readonly IMessageAttachmentEntityService messageAttachmentEntityService;

	private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;

	private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

	private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;

	public PlannedMessageService(IRepository<PlannedMessage> plannedMessageRepository, IMessageAddingSubservice messageAddingSubservice, IUserSessionManager userSessionManager, IPlannedMessageAccessingSubservice plannedMessageAccessingSubservice, IPlannedMessageDeletingSubservice plannedMessageDeletingSubservice, IRepository<PlannedMessageAttachment> plannedMessageAttachmentRepository, IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory, IMessageAttachmentEntityService messageAttachmentEntityService, IMessageSynchronizationSubservice messageSynchronizationSubservice, IMessageSynchronizationContextProvider messageSynchronizationContextProvider, IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider)
	{
		this.plannedMessageRepository = plannedMessageRepository;
		this.messageAddingSubservice = messageAddingSubservice;
		this.userSessionManager = userSessionManager;
		this.plannedMessageAccessingSubservice = plannedMessageAccessingSubservice;
		this.plannedMessageDeletingSubservice = plannedMessageDeletingSubservice;
		this.plannedMessageAttachmentRepository = plannedMessageAttachmentRepository;
		this.fileCategoryDocumentArchiveFactory = fileCategoryDocumentArchiveFactory;
		this.messageAttachmentEntityService = messageAttachmentEntityService;
		this.messageSynchronizationSubservice = messageSynchronizationSubservice;
		this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
		this.dataContextProvider = dataContextProvider;
	}

	/// <summary>
	/// Reads the planned message with Receivers and OriginalSender, then queries its attachments
	/// separately by PlannedMessageId. Each attachment is paired with the file metadata the
	/// attachment service returns for it.
	/// </summary>
	public async Task<GetPlannedMessageContract> GetPlannedMessage(Guid id)
	{
		PlannedMessage message = await plannedMessageRepository.GetSingleByIdAsync(id, "Receivers", "OriginalSender");
		List<PlannedMessageAttachment> attachments = await plannedMessageAttachmentRepository.GetMany((PlannedMessageAttachment x) => x.PlannedMessageId == id).ToListAsync();
		// Metadata from every file category is flattened into one sequence and inner-joined on
		// metadata Id equal to DocumentArchiveFileId. An attachment with no matching metadata is
		// left out. A file id that appears twice on either side yields one pair per match.
		var attachmentsWithMetadata = (await messageAttachmentEntityService.GetFilesMetadata(attachments)).SelectMany((KeyValuePair<FileCategoryEnum, IEnumerable<global::DocumentArchive.Abstractions.Dtos.FileMetadataDto>> x) => x.Value).Join(attachments, (global::DocumentArchive.Abstractions.Dtos.FileMetadataDto fileMetadata) => fileMetadata.Id, (PlannedMessageAttachment attachment) => attachment.DocumentArchiveFileId, (global::DocumentArchive.Abstractions.Dtos.FileMetadataDto fileMetadata, PlannedMessageAttachment attachment) => new { AttachmentId = attachment.Id, FileMetadata = fileMetadata, AttachmentFileCategory = attachment.FileCategory });
		IEnumerable<GetPlannedMessageAttachmentContract> attachmentsContracts = attachmentsWithMetadata.Select(x => new GetPlannedMessageAttachmentContract(x.AttachmentId, x.AttachmentFileCategory, x.FileMetadata));
		return new GetPlannedMessageContract(message, attachmentsContracts);
	}

	public async Task<OperationResultContract> SendPlannedMessage(SendPlannedMessageContract sendPlannedMessageContract)
	{
		// The synchronization scope is opened before the data-context scope and closed after it.
		// Both the add and the event publish therefore run inside the same shared contexts.
		using (messageSynchronizationContextProvider.CreateSharedScope())
		{
			using (dataContextProvider.CreateSharedDataContextScope())
			{
				if (sendPlannedMessageContract == null)
				{
					throw new ArgumentNullException("sendPlannedMessageContract");
				}
				UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
				// With no synchronization context, the null-conditional yields null, the
				// comparison is false, and the role check is skipped. It also skips while a
				// synchronization event is being handled. RoleId.Value is only read when the check
				// runs.
				if (messageSynchronizationContextProvider.GetContext(createIfNecessary: false)?.IsHandlingSynchronizationEvent == false && !currentUserSession.HasActiveRole(sendPlannedMessageContract.RoleId.Value))
				{
					throw new global::Common.Exceptions.ForbiddenOperationException();
				}
				// Loads the planned message only if both its Id and its MissionId match the
				// request, including the navigations the mapping helpers below read.
				// SingleOrDefaultAsync gives null when nothing matches and throws when more than
				// one row matches.
				PlannedMessage plannedMessage = await (from m in plannedMessageRepository.GetAll().Include((PlannedMessage m) => m.Attachments).Include((PlannedMessage m) => m.Receivers).Include((PlannedMessage m) => m.CurrentSender)
					.Include((PlannedMessage m) => m.OriginalSender)
					where m.Id == sendPlannedMessageContract.PlannedMessageId && m.MissionId == sendPlannedMessageContract.MissionId
					select m).SingleOrDefaultAsync();
				// Uses the same synchronization-context rule as the role check above, then asks
				// the accessing subservice whether the role may access this planned message.
				if (messageSynchronizationContextProvider.GetContext(createIfNecessary: false)?.IsHandlingSynchronizationEvent == false && !(await plannedMessageAccessingSubservice.CanAccessMessage(sendPlannedMessageContract.RoleId.Value, plannedMessage)))
				{
					throw new global::Common.Exceptions.ForbiddenOperationException();
				}
				List<AddMessageReceiverDto> receivers = GetPlannedMessageReceivers(plannedMessage);
				List<AddMessageReceiverDto> ccReceivers = GetPlannedMessageCcReceivers(plannedMessage);
				AddMessageSenderDto sender = GetPlannedMessageSender(plannedMessage);
				List<MessageAttachmentDto> attachments = GetPlannedMessageAttachments(plannedMessage);
				// The planned message's fields are copied into a message DTO. PlannedAt is set to
				// null and IsNote to false, and Sender comes from CurrentSender rather than
				// OriginalSender.
				AddMessageDto messageDto = new AddMessageDto
				{
					PlannedMessageId = plannedMessage.Id,
					Accuracy = plannedMessage.Accuracy,
					AlarmAt = plannedMessage.DateReminder,
					CCReceivers = ccReceivers,
					Direction = plannedMessage.Direction,
					IsNote = false,
					MapAddress = plannedMessage.MapAddress,
					MapLatitude = plannedMessage.MapLatitude,
					MapLongitude = plannedMessage.MapLongitude,
					MessageSubTypeId = plannedMessage.MessageSubTypeId,
					MessageTypeId = plannedMessage.MessageTypeId,
					MissionId = plannedMessage.MissionId,
					PlannedAt = null,
					Priority = plannedMessage.Priority,
					Receivers = receivers,
					Sender = sender,
					Status = plannedMessage.Status,
					Text = plannedMessage.Text,
					TransportWay = plannedMessage.TransportWay,
					Attachments = attachments
				};
				// The send event is published only after AddMessage completes without throwing.
				// The original request contract is what gets published.
				await messageAddingSubservice.AddMessage(messageDto, sendPlannedMessageContract.RoleId.Value);
				await messageSynchronizationSubservice.PublishSendPlannedMessageEvent(sendPlannedMessageContract);
			}
		}
		// Success is always reported here, and failures reach the caller as exceptions. The empty
		// string is the message passed with the result.
		return new OperationResultContract(true, "");
	}

	/// <summary>
	/// The deleting subservice decides whether the deletion happened. The delete event is published
	/// only when it reports true, so a failed delete sends nothing to synchronization.
	/// </summary>
	public async Task<OperationResultContract> DeletePlannedMessage(DeletePlannedMessageContract deletePlannedMessageContract)
	{
		using (messageSynchronizationContextProvider.CreateSharedScope())
		{
			using (dataContextProvider.CreateSharedDataContextScope())
			{
				bool result = await plannedMessageDeletingSubservice.DeletePlannedMessage(deletePlannedMessageContract);
				if (result)
				{
					await messageSynchronizationSubservice.PublishDeletePlannedMessageEvent(deletePlannedMessageContract);
				}
				return new OperationResultContract(result, "");
			}
		}
	}

	/// <summary>
	/// Maps each loaded attachment to a MessageAttachmentDto with its name, archive file id and
	/// category. This needs Attachments to have been included by the query in SendPlannedMessage.
	/// An empty collection gives an empty list.
	/// </summary>
	private static List<MessageAttachmentDto> GetPlannedMessageAttachments(PlannedMessage plannedMessage)
	{
		return plannedMessage.Attachments.Select((PlannedMessageAttachment a) => new MessageAttachmentDto
		{
			Name = a.Name,
			DocumentArchiveFileId = a.DocumentArchiveFileId,
			FileCategory = a.FileCategory
		}).ToList();
	}

	/// <summary>
	/// Reads from CurrentSender, which must be loaded. Its mission resource, organogram area, role
	/// and text are copied over.
	/// </summary>
	private static AddMessageSenderDto GetPlannedMessageSender(PlannedMessage plannedMessage)
	{
		return new AddMessageSenderDto
		{
			MissionResourceId = plannedMessage.CurrentSender.MissionResourceId,
			OrganogramAreaId = plannedMessage.CurrentSender.OrganogramAreaId,
			RoleId = plannedMessage.CurrentSender.RoleId,
			Text = plannedMessage.CurrentSender.Text
		};
	}

	/// <summary>
	/// Keeps only receivers with IsCC set. For example, three receivers with one marked CC give a
	/// one-item list here and a two-item list from GetPlannedMessageReceivers.
	/// </summary>
	private static List<AddMessageReceiverDto> GetPlannedMessageCcReceivers(PlannedMessage plannedMessage)
	{
		return (from r in plannedMessage.Receivers
			where r.IsCC
			select new AddMessageReceiverDto
			{
				// The receiver's DepartmentStationId is stored in the DTO's DepartmentId field.
				DepartmentId = r.DepartmentStationId,
				RoleId = r.RoleId,
				MissionResourceId = r.MissionResourceId,
				OrganogramAreaId = r.OrganogramAreaId,
				Text = r.Text
			}).ToList();
	}

	/// <summary>
	/// Keeps only receivers without IsCC, so each receiver ends up in exactly one of the two lists.
	/// Field mapping is identical to the CC version.
	/// </summary>
	private static List<AddMessageReceiverDto> GetPlannedMessageReceivers(PlannedMessage plannedMessage)
	{
		return (from r in plannedMessage.Receivers
			where !r.IsCC
			select new AddMessageReceiverDto
			{
				DepartmentId = r.DepartmentStationId,
				RoleId = r.RoleId,
				MissionResourceId = r.MissionResourceId,
				OrganogramAreaId = r.OrganogramAreaId,
				Text = r.Text
			}).ToList();
	}
}
