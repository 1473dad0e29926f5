/*
 * Lists, downloads and adds attachments of a message, with file contents kept in the document
 * archive for the MessageAttachment category and a MessageAttachment row recording where each one
 * lives. Listing reads the message's rows and turns the grouped file metadata from the entity
 * service into attachment contracts. Downloading goes straight to the archive by file id and
 * parent path. Adding first saves the content to the archive, then adds the row holding the
 * archive file id, records an Update/Attachment change for the message and publishes an add event,
 * all inside a shared synchronization scope and a shared data-context scope.
 */
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel;
using DomainModel.Entitites.Messages;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Messages;

/// <inheritdoc />
internal class MessageAttachmentService : IMessageAttachmentService
{
    /// <summary>
    /// File category document archive factory.
    /// </summary>
    private readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory;
    /// <summary>
    /// Message attachment repository.
    /// </summary>
    private readonly IRepository<MessageAttachment> messageAttachmentRepository;
    /// <summary>
    /// Message attachment entity service.
    /// </summary>
    private readonly IMessageAttachmentEntityService messageAttachmentEntityService;
    /// <summary>
    /// Data context provider.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    /// <summary>
    /// Message synchronization context provider.
    /// </summary>
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    /// <summary>
    /// Message synchronization subservice.
    /// </summary>
    private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
    /// <summary>
    /// Message operation context.
    /// </summary>
    protected readonly IMessageOperationContext messageOperationContext;

    /// <summary>
    /// .ctor
    /// </summary>
    /// <param name="securityContextProvider">Security context provider.</param>
    /// <param name="fileCategoryDocumentArchiveFactory">File category document archive factory.</param>
    /// <param name="messageAttachmentRepository">Message attachment repository.</param>
    /// <param name="messageAttachmentEntityService">Message attachment entity service.</param>
    /// <param name="dataContextProvider">Data context provider.</param>
    /// <param name="messageOperationContext">Message operation context.</param>
    /// <param name="messageSynchronizationContextProvider">Message synchronization context provider.</param>
    /// <param name="messageSynchronizationSubservice">Message synchronization subservice.</param>
    public MessageAttachmentService(ISecurityContextProvider securityContextProvider, IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory, IRepository<MessageAttachment> messageAttachmentRepository, IMessageAttachmentEntityService messageAttachmentEntityService, IDataContextProvider<DataEntitiesContext> dataContextProvider, IMessageOperationContext messageOperationContext, IMessageSynchronizationContextProvider messageSynchronizationContextProvider, IMessageSynchronizationSubservice messageSynchronizationSubservice)
    {
        this.fileCategoryDocumentArchiveFactory = fileCategoryDocumentArchiveFactory;
        this.messageAttachmentRepository = messageAttachmentRepository;
        this.messageAttachmentEntityService = messageAttachmentEntityService;
        this.dataContextProvider = dataContextProvider;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.messageSynchronizationSubservice = messageSynchronizationSubservice;
        this.messageOperationContext = messageOperationContext;
    }

    /// <inheritdoc />
    public async Task<GetMessageAttachmentsMetadataContract> GetMessageAttachmentsMetadata(Guid messageId)
    {
        // ToList materializes the query, so the entity service receives a concrete list of this
        // message's rows rather than a deferred query.
        var attachments = messageAttachmentRepository.GetMany(x => x.MessageId == messageId)
            .ToList();
        var filesMetadata = await messageAttachmentEntityService.GetFilesMetadata(attachments);
        // Each group's Key is paired with each file metadata entry in its Value; for example,
        // groups holding 2 and 1 files give 3 contracts. SelectMany is lazy, so this flattening
        // runs only when Files is enumerated, not inside this method.
        var attachmentContracts = filesMetadata
            .SelectMany(filesMetadataGroup => filesMetadataGroup.Value
                .Select(fileMetadata => new MessageAttachmentContract(fileMetadata, filesMetadataGroup.Key)));

        var attachmentsMetadata = new GetMessageAttachmentsMetadataContract
        {
            Files = attachmentContracts
        };

        return attachmentsMetadata;
    }

    /// <inheritdoc />
    public async Task<DownloadResultContract> DownloadAttachment(FileLocationContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // This is the same archive category that Add writes to, so files saved there can be read
        // back here.
        var documentArchive = await fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);
        // FileId is nullable, and reading Value when it has none throws InvalidOperationException,
        // so callers must supply a file id even though only the contract itself is null-checked.
        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);
        var data = await documentArchive.GetFile(fileLocation);

        // The archive result's content, MIME type, name and size are copied unchanged into the
        // download contract.
        return new DownloadResultContract
        {
            Content = data.Content,
            MimeType = data.MimeType,
            Name = data.Name,
            SizeBytes = data.SizeBytes
        };
    }

    /// <inheritdoc />
    public async Task<AddOperationResultContract> Add(AddMessageAttachmentContract contract)
    {
        // Path.GetExtension returns "" for "report" or "report." and null for a null name, so all
        // of these are rejected, while "report.pdf" gives ".pdf" and passes. The check runs before
        // any scope is opened or any file is saved.
        if(string.IsNullOrEmpty(Path.GetExtension(contract.Name)))
        {
            throw new InvalidOperationException($"Attachment Name: {contract.Name} missing file extension");
        }

        // The synchronization scope wraps the data-context scope, and both are disposed on every
        // exit, including when a later step throws.
        using (messageSynchronizationContextProvider.CreateSharedScope())
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // The context is requested inside the shared scope before any archive or
                // repository work, and the returned value is discarded.
                messageSynchronizationContextProvider.GetContext(true);

                var documentArchive = await fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);

                var fileContract = new SaveFileDto
                {
                    Content = contract.Content,
                    MimeType = contract.MimeType,
                    Name = contract.Name
                };

                // The file must be saved first because its archive FileId is needed to link the
                // new row to it. The second argument is passed as default.
                var fileSavingResult = await documentArchive.SaveFile(fileContract, default);

                var messageAttachment = new MessageAttachment
                {
                    FileCategory = FileCategoryEnum.MessageAttachment,
                    DocumentArchiveFileId = fileSavingResult.FileId,
                    MessageId = contract.MessageId,
                    Name = contract.Name,
                    ExternalId = contract.ExternalId
                };

                // The row links the message, the archive file, the name and the external id. Its
                // Id is what this method returns.
                messageAttachmentRepository.Add(messageAttachment);

                // The change is recorded against the message id as an Update of type Attachment.
                await messageOperationContext.Add(contract.MessageId, ActionTypeEnum.Update, MessageChangeTypeEnum.Attachment);

                // The event carries the incoming contract as received, content included, rather
                // than the saved entity.
                await messageSynchronizationSubservice.PublishAddMessageAttachmentEvent(contract);

                // Success is reported as true with an empty message, together with the new
                // attachment's Id.
                return new AddOperationResultContract(messageAttachment.Id, true, "");
            }
        }
    }
}
