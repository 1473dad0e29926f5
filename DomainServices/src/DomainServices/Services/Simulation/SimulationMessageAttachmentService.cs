/*
 * Keeps simulation-message attachments: each row links a message to a file in a document archive
 * and records the file's storage category, while the file bytes live in the archive that the
 * factory returns for that category. Add accepts files that are already archived as well as new
 * uploads. New uploads are validated, saved to the archive and announced to other sites as
 * synchronization events. Delete removes rows and uploaded files and announces the deletion, and
 * AddFromEvent handles the receiving side of an add. Update first checks that the message belongs
 * to the given mission. Inside one transaction scope it then calls Get, Delete and Add to make the
 * stored set match the requested one.
 */
using Common.Enums.EntityEnums;
using Contracts.Mission.SimulationEntities;
using DocumentArchive.Abstractions.Dtos;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation.SimulationTemplate;
using DomainServices.Contracts.Simulation.SimulationTemplate.Edit;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.Simulation;

internal partial class SimulationMessageAttachmentService : ISimulationMessageAttachmentService
{
    private readonly IUserSessionManager _userSessionManager;
    private readonly IUserService _userService;
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    private readonly IFileCategoryDocumentArchiveFactory _fileCategoryDocumentArchiveFactory;
    /// <summary>
    /// Holds one row per link between a message and an archived file; the rows carry only the
    /// archive file id and the category, never the file content.
    /// </summary>
    private readonly IRepository<DomainModel.Entitites.Messages.SimulationMessageAttachment> _simulationMessageAttachmentRepository;
    private readonly IRepository<SimulationMessage> _simulationMessageRepository;
    /// <summary>
    /// Publishes add and delete events to other sites; every call in this class passes false as the
    /// second argument.
    /// </summary>
    private readonly ISynchronizationEventEmitterService _synchronizationEventEmitterService;
    private readonly IAttachmentValidationService _attachmentValidationService;

    public SimulationMessageAttachmentService(
        IUserSessionManager userSessionManager,
        IUserService userService,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory,
        IRepository<DomainModel.Entitites.Messages.SimulationMessageAttachment> simulationMessageAttachmentRepository,
        IRepository<SimulationMessage> simulationMessageRepository,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IAttachmentValidationService attachmentValidationService)
    {
        _userSessionManager = userSessionManager;
        _userService = userService;
        _dataContextProvider = dataContextProvider;
        _fileCategoryDocumentArchiveFactory = fileCategoryDocumentArchiveFactory;
        _simulationMessageAttachmentRepository = simulationMessageAttachmentRepository;
        _simulationMessageRepository = simulationMessageRepository;
        _synchronizationEventEmitterService = synchronizationEventEmitterService;
        _attachmentValidationService = attachmentValidationService;
    }

    /// <summary>
    /// Получить ссылки на документы
    /// </summary>
    /// <param name="simulationMessageId">Идентификатор сообщения симуляционной миссии</param>
    public async Task<List<SimulationMessageAttachmentContract>> Get(Guid simulationMessageId)
    {
        var result = new List<SimulationMessageAttachmentContract>();
        // A message with no attachments yields an empty list, and the loop below then makes no
        // archive calls.
        var attachments = await _simulationMessageAttachmentRepository.GetMany(x => x.SimulationMessageId == simulationMessageId).ToListAsync();
        // группируем по категориям хранилища
        var attachmentsGroups = attachments.GroupBy(x => x.FileCategory);
        foreach (var attachmentsGroup in attachmentsGroups)
        {
            // One archive instance and one metadata request per category, so three attachments in
            // two categories cost two metadata calls instead of three.
            var documentArchive = await _fileCategoryDocumentArchiveFactory.Create(attachmentsGroup.Key);
            var attachmentsFilesMetadata = await documentArchive.GetFilesMetadata(attachmentsGroup.Select(x => x.DocumentArchiveFileId));
            // The category is carried into each contract so that Delete can later tell uploaded
            // files apart from files of other categories.
            result.AddRange(attachmentsFilesMetadata.Select(x => new SimulationMessageAttachmentContract(x, attachmentsGroup.Key)));
        }
        
        return result;
    }

    /// <summary>
    /// Получить файл
    /// </summary>
    /// <param name="contract">Контракт, содержащий информацию о файле</param>
    public async Task<DownloadResultContract> Download(FileLocationContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // The archive for uploaded message attachments is always used, whatever file the contract
        // points to.
        var documentArchive = await _fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);
        // A missing FileId makes Nullable.Value throw InvalidOperationException before the archive
        // is called.
        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);
        var data = await documentArchive.GetFile(fileLocation);

        return new DownloadResultContract
        {
            Content = data.Content,
            MimeType = data.MimeType,
            Name = data.Name,
            SizeBytes = data.SizeBytes
        };
    }

    /// <summary>
    /// Добавить вложения
    /// </summary>
    /// <param name="simulationMessageId">Идентификатор сообщения симуляционной миссии</param>
    /// <param name="documentArchiveFilesId">Идентификаторы загруженных файлов</param>
    /// <param name="files">Содержимое входящих данных(письмо)</param>
    /// <param name="filesForSynchronization">Запись контента для синхронизации</param>
    public async Task<SimulationMessageAttachmentAddResultContract> Add(Guid simulationMessageId,
        IEnumerable<Guid> documentArchiveFilesId,
        IEnumerable<IFormFile> files, List<FormFileWithIdSynchronizationContract> filesForSynchronization,
        Guid createByUserId, string createdByUserName, Guid siteId)
    {
        var events = new List<BaseSynchronizationEvent>();

        // These entities only collect the file ids; the rows that are stored are rebuilt below
        // with the message id set.
        var attachments = new List<DomainModel.Entitites.Messages.SimulationMessageAttachment>();

        if (documentArchiveFilesId?.Any() == true)
        {
            // Ids of files that are already archived are linked without validation, re-upload or
            // synchronization event.
            attachments.AddRange(documentArchiveFilesId.Select(fileId => new DomainModel.Entitites.Messages.SimulationMessageAttachment
            {
                DocumentArchiveFileId = fileId,
                FileCategory = FileCategoryEnum.MessageAttachment
            }));
        }
        
        if (files?.Any() == true)
        {
            // В случае, если будет добавлен файл с неподходящим расширением
            // eсли размер будет превышен, то произойдёт выброс соответствующей ошибки,
            //  которая обозначет в ответе на функцию
            await _attachmentValidationService.Validate(files, global::Common.Enums.AttachmentOwnerEnum.Message);

            var documentArchive = await _fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);
            
            // Each lambda buffers one upload in memory and saves it; Task.WhenAll below starts all
            // of them and lets them run concurrently.
            var getAttachmentTasks = files.Select(async file =>
            {
                using var fileStream = new MemoryStream();
                await file.CopyToAsync(fileStream);
                
                var fileDto = new SaveFileDto
                {
                    Content = fileStream.ToArray(),
                    MimeType = file.ContentType,
                    Name = file.FileName,
                    CreatedByUserId = createByUserId,
                    CreatedByUserName = createdByUserName
                };

                var fileSavingResult = await documentArchive.SaveFile(fileDto);
                // The id assigned by the archive is written back into the DTO, so the event
                // carries the same file id and the receiving site's AddFromEvent stores the file
                // under it.
                fileDto.Id = fileSavingResult.FileId;
                
                var attachmentsContract = new SimulationMessageAttachmentsContract()
                {
                    SimulationMessageId = simulationMessageId,
                    File = fileDto
                };
                
                var attachmentsEvent =
                    new BaseSynchronizationEvent(
                        SynchronizationEventType.Mission_SimulationEntity_Add,
                        SynchronizationEventCategory.Mission_SimulationEntity,
                        attachmentsContract,
                        simulationMessageId,
                        siteId);
                // The uploads can finish on different threads, so adding to the shared list is
                // serialized; the events therefore end up in completion order, not in upload
                // order.
                lock (events)
                {
                    events.Add(attachmentsEvent);
                }

                return new DomainModel.Entitites.Messages.SimulationMessageAttachment
                {
                    DocumentArchiveFileId = fileSavingResult.FileId,
                    FileCategory = FileCategoryEnum.MessageAttachment
                };
            });

            // Task.WhenAll returns results in the order of the files, so the attachment list keeps
            // the input order even when the events do not.
            attachments.AddRange(await Task.WhenAll(getAttachmentTasks));

            // Events are emitted only after every upload has succeeded; if one save throws,
            // WhenAll rethrows and no event from this batch is sent.
            foreach (var synchronizationEvent in events)
            {
                await _synchronizationEventEmitterService.EmitEvent(synchronizationEvent, false);
            }
        }

        // Rows are stored both for pre-archived ids and for new uploads, all tied to the message
        // id.
        await _simulationMessageAttachmentRepository.AddRangeAsync(attachments.Select(x => new DomainModel.Entitites.Messages.SimulationMessageAttachment
        {
            DocumentArchiveFileId = x.DocumentArchiveFileId,
            FileCategory = x.FileCategory,
            SimulationMessageId = simulationMessageId
        }));

        // Returns the archive ids of every linked file, both the ones passed in and the ones just
        // uploaded.
        return new SimulationMessageAttachmentAddResultContract(attachments
            .Where(x => x.FileCategory == FileCategoryEnum.MessageAttachment)
            .Select(x => x.DocumentArchiveFileId).ToList());
    }

    public async Task<OperationResultContract> Update(EditSimulationItemMessageAttachmentsContract contract)
    {
        // Throws before any read or write if the message does not exist or belongs to another
        // mission.
        await ValidateIdentifiers(contract.SimulationMessageId, contract.SimulationTemplateId);
        var userSession = await _userSessionManager.GetCurrentUserSession();
        var user = await _userService.GetByIdAsync(userSession.UserId);
        // The scope is disposed at the end of the method, and only the CommitAsync call at the end
        // commits the work done inside it.
        using var scope = _dataContextProvider.CreateTransactionScope();
        
        // Reads the current attachments inside the scope. Example: stored {A,B} and requested
        // {B,C} delete A and link C, while B stays untouched.
        var attachments = await Get(contract.SimulationMessageId);
        
        await Delete(attachments
            .Where(x => !contract.DocumentArchiveFilesId.Contains(x.FileId))
            .ToList(),
            userSession.SiteId!.Value
        );

        await Add(contract.SimulationMessageId,
            contract.DocumentArchiveFilesId.Except(attachments.Select(x => x.FileId)),
            contract.Files,
            null,
            user.Id,
            user.Name,
            userSession.SiteId!.Value);
        await scope.CommitAsync();
        return new OperationResultContract();
    }

    /// <summary>
    /// Добавить вложения по событию
    /// </summary>
    /// <param name="contract">Контракт вложения</param>
    public async Task AddFromEvent(SimulationMessageAttachmentsContract contract)
    {
        var documentArchive = await _fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);
        
        // The result of SaveFile is not read; the row below uses the id that the sending site
        // already placed in the DTO.
        await documentArchive.SaveFile(contract.File);

        var attachment = new DomainModel.Entitites.Messages.SimulationMessageAttachment
        {
            SimulationMessageId = contract.SimulationMessageId,
            DocumentArchiveFileId = contract.File.Id,
            FileCategory = FileCategoryEnum.MessageAttachment
        };

        await _simulationMessageAttachmentRepository.AddAsync(attachment);
    }

    /// <summary>
    /// Removes the attachment rows of the given files, deletes the files uploaded for simulation
    /// messages from their archive, and publishes the deletion for the other sites.
    /// </summary>
    public async Task Delete(List<SimulationMessageAttachmentContract> contracts, Guid siteId)
    {
        var fileIds = contracts.Select(x => x.FileId).ToList();
        // Rows are looked up by archive file id alone, so every row pointing at one of these files
        // is removed, whichever message it belongs to.
        var attachments = await _simulationMessageAttachmentRepository
            .GetMany(x => fileIds.Contains(x.DocumentArchiveFileId))
            .ToListAsync();
        await _simulationMessageAttachmentRepository.DeleteRangeAsync(attachments);

        // Only files of the uploaded-attachment category are deleted from the archive; files of
        // other categories lose their link here but keep their content.
        var uploadedFiles = contracts
            .Where(x => x.FileCategory == FileCategoryEnum.MessageAttachment)
            .Select(x => new FileLocationDto(x.FileId))
            .ToArray();
        if (uploadedFiles.Any())
        {
            var documentArchive = await _fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.MessageAttachment);
            await documentArchive.DeleteFiles(uploadedFiles);
        }

        await _synchronizationEventEmitterService.EmitEvent(
            new BaseSynchronizationEvent(
                SynchronizationEventType.Mission_SimulationMessageAttachments_Delete,
                SynchronizationEventCategory.Mission_SimulationEntity,
                new BaseSynchronizationDeleteGenericContract<List<SimulationMessageAttachmentContract>>(contracts, DateTime.UtcNow),
                null,
                siteId),
            false);
    }

    private async Task ValidateIdentifiers(Guid simulationMessageId, Guid simulationMissionId)
    {
        // If no message matches, FirstOrDefaultAsync yields the default Guid, which fails the
        // check below unless the given mission id is also empty.
        var missionId = await _simulationMessageRepository.GetMany(m => m.Id == simulationMessageId)
            .Select(m => m.MissionId)
            .FirstOrDefaultAsync();
        if (missionId != simulationMissionId)
        {
            throw new InvalidOperationException("Wrong missionId");
        }
    }
}
