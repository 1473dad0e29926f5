/*
 * Links files to a landmark object manager task, and reads, downloads and removes those links.
 * File content lives in document archives, while the attachment repository keeps one row per file.
 * Each row pairs an archive file id with a file category, and that category selects the archive
 * through the factory whenever files are read or deleted. Add builds rows from three sources: ids
 * of existing document archive files, uploaded form files and files sent for synchronization; the
 * last two are first saved into the task attachment archive. Delete removes the rows and then the
 * stored copies of uploaded files.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.ObjectManagement.Tasks;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Interfaces.ObjectManagement.Tasks;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal;

internal partial class LandmarkObjectManagerTaskAttachmentSubservice : ILandmarkObjectManagerTaskAttachmentSubservice
{
    /// <summary>
    /// Resolves the archive that holds files of a given category; every read, save and delete in
    /// this class goes through it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory;
    /// <summary>
    /// Holds one row per attached file, pairing the task id with the archive file id and its
    /// category.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IRepository<LandmarkObjectManagerTaskAttachment> landmarkObjectManagerTaskAttachmentRepository;
    /// <summary>
    /// Checks uploaded form files before any of them is saved to the archive.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IAttachmentValidationService attachmentValidationService;

    public LandmarkObjectManagerTaskAttachmentSubservice(ISecurityContextProvider securityContextProvider, IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchiveFactory, IRepository<LandmarkObjectManagerTaskAttachment> landmarkObjectManagerTaskAttachmentRepository, IAttachmentValidationService attachmentValidationService)
    {
        this.fileCategoryDocumentArchiveFactory = fileCategoryDocumentArchiveFactory;
        this.landmarkObjectManagerTaskAttachmentRepository = landmarkObjectManagerTaskAttachmentRepository;
        this.attachmentValidationService = attachmentValidationService;
    }

    /// <summary>
    /// Reads the task's rows, groups them by category and asks each category's archive for the
    /// metadata of all its files in one call, so a task with two linked and three uploaded files
    /// makes two archive calls. Results are appended group by group, in the order each category
    /// first appears among the rows, and a task with no rows gives an empty list.
    /// </summary>
    public async Task<List<LandmarkObjectManagerTaskAttachmentContract>> Get(Guid taskId)
    {
        var result = new List<LandmarkObjectManagerTaskAttachmentContract>();

        IEnumerable<IGrouping<FileCategoryEnum, LandmarkObjectManagerTaskAttachment>> attachmentsGroups = (await this.landmarkObjectManagerTaskAttachmentRepository.GetMany((Expression<Func<LandmarkObjectManagerTaskAttachment, bool>>)(x => x.LandmarkObjectManagerTaskId == taskId)).ToListAsync()).GroupBy(x => x.FileCategory);
        foreach (IGrouping<FileCategoryEnum, LandmarkObjectManagerTaskAttachment> attachmentsGroup in attachmentsGroups)
        {
            List<LandmarkObjectManagerTaskAttachmentContract> contracts = result;
            IDocumentArchive documentArchive = await this.fileCategoryDocumentArchiveFactory.Create(attachmentsGroup.Key);
            IEnumerable<FileMetadataDto> filesMetadata = await documentArchive.GetFilesMetadata(attachmentsGroup.Select(x => x.DocumentArchiveFileId));
            contracts.AddRange(filesMetadata.Select(x => new LandmarkObjectManagerTaskAttachmentContract(x, attachmentsGroup.Key)));
        }
        return result;
    }

    /// <summary>
    /// Always reads from the task attachment archive, so it serves uploaded and synchronized files
    /// but not linked document archive files. FileId must be set, because reading Value on an empty
    /// nullable throws InvalidOperationException.
    /// </summary>
    public async Task<DownloadResultContract> Download(FileLocationContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        IDocumentArchive documentArchive = await this.fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.LandmarkObjectManagerTaskAttachment);
        FileLocationDto fileLocation = new FileLocationDto(contract.FileId.Value, contract.ParentDirectoryPath);
        FileDownloadDto data = await documentArchive.GetFile(fileLocation);
        return new DownloadResultContract()
        {
            Content = data.Content,
            MimeType = data.MimeType,
            Name = data.Name,
            SizeBytes = data.SizeBytes
        };
    }

    /// <summary>
    /// Any source may be null or empty and is then skipped; if all three are empty, no rows are
    /// built and the result list is empty. Rows are collected in the order linked ids, uploads,
    /// synchronized files, and Task.WhenAll keeps each source's input order.
    /// </summary>
    public async Task<LandmarkObjectManagerTaskAttachmentAddResultContract> Add(Guid landmarkObjectManagerTaskId, IEnumerable<Guid> documentArchiveFilesId, IEnumerable<IFormFile> files, List<FormFileWithIdSynchronizationContract> filesForSynchronization, Guid createByUserId, string createdByUserName)
    {
        List<LandmarkObjectManagerTaskAttachment> attachments = new List<LandmarkObjectManagerTaskAttachment>();

        // Linked files already live in the document archive, so only a row pointing at them is
        // made and nothing is saved.
        if (documentArchiveFilesId?.Any() == true)
        {
            attachments.AddRange(documentArchiveFilesId.Select(fileId => new LandmarkObjectManagerTaskAttachment()
            {
                DocumentArchiveFileId = fileId,
                FileCategory = FileCategoryEnum.DocumentArchive,
            }));
        }

        if (files?.Any() == true)
        {
            // Validation covers all uploads before the first save starts.
            await this.attachmentValidationService.Validate(files, AttachmentOwnerEnum.Message);

            IDocumentArchive documentArchive = await this.fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.LandmarkObjectManagerTaskAttachment);

            // Each upload is buffered whole in memory and saved concurrently with the others, and
            // the row takes the file id returned by the save.
            IEnumerable<Task<LandmarkObjectManagerTaskAttachment>> getAttachmentTasks = files.Select(async file =>
            {
                using (MemoryStream fileStream = new MemoryStream())
                {
                    await file.CopyToAsync(fileStream);

                    FileOperationResultDto fileSavingResult = await documentArchive.SaveFile(new SaveFileDto()
                    {
                        Content = fileStream.ToArray(),
                        MimeType = file.ContentType,
                        Name = file.FileName,
                        CreatedByUserId = createByUserId,
                        CreatedByUserName = createdByUserName
                    });

                    return new LandmarkObjectManagerTaskAttachment()
                    {
                        DocumentArchiveFileId = fileSavingResult.FileId,
                        FileCategory = FileCategoryEnum.LandmarkObjectManagerTaskAttachment
                    };
                }
            });

            attachments.AddRange(await Task.WhenAll(getAttachmentTasks));
        }

        if (filesForSynchronization?.Any() == true)
        {
            IDocumentArchive documentArchive = await this.fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.LandmarkObjectManagerTaskAttachment);

            // Unlike uploads, synchronized files already hold their bytes and pass their own
            // FileId to SaveFile as a second argument.
            IEnumerable<Task<LandmarkObjectManagerTaskAttachment>> getAttachmentTasks = filesForSynchronization.Select(async file =>
            {
                FileOperationResultDto fileSavingResult = await documentArchive.SaveFile(new SaveFileDto()
                {
                    Content = file.Data,
                    MimeType = file.ContentType,
                    Name = file.FileName,
                    CreatedByUserId = createByUserId,
                    CreatedByUserName = createdByUserName
                }, file.FileId);

                return new LandmarkObjectManagerTaskAttachment()
                {
                    DocumentArchiveFileId = fileSavingResult.FileId,
                    FileCategory = FileCategoryEnum.LandmarkObjectManagerTaskAttachment,
                };
            });

            attachments.AddRange(await Task.WhenAll(getAttachmentTasks));
        }

        // Fresh entities are added with the task id set, because the collected ones carry only the
        // file id and category.
        await this.landmarkObjectManagerTaskAttachmentRepository.AddRangeAsync(attachments.Select(x => new LandmarkObjectManagerTaskAttachment()
        {
            DocumentArchiveFileId = x.DocumentArchiveFileId,
            FileCategory = x.FileCategory,
            LandmarkObjectManagerTaskId = landmarkObjectManagerTaskId
        }));

        // Only files stored in the task attachment archive are returned: with two linked ids, one
        // upload and one synchronized file, four rows are added and two ids come back.
        return new LandmarkObjectManagerTaskAttachmentAddResultContract(attachments.Where(x => x.FileCategory == FileCategoryEnum.LandmarkObjectManagerTaskAttachment).Select(x => x.DocumentArchiveFileId).ToList());
    }

    /// <summary>
    /// Removes the attachment rows of the given files; files uploaded for the task are deleted from
    /// its archive too, while linked document archive files stay in the archive.
    /// </summary>
    public async Task Delete(List<LandmarkObjectManagerTaskAttachmentContract> contracts)
    {
        List<Guid> fileIds = contracts.Select(x => x.FileId).ToList();
        // Rows are matched on file id alone, so every row that references one of these ids is
        // removed, whichever task it belongs to.
        List<LandmarkObjectManagerTaskAttachment> attachments = await this.landmarkObjectManagerTaskAttachmentRepository
            .GetMany(x => fileIds.Contains(x.DocumentArchiveFileId))
            .ToListAsync();
        await this.landmarkObjectManagerTaskAttachmentRepository.DeleteRangeAsync(attachments);

        // The category comes from the contracts, not from the loaded rows, and the files are
        // located without a parent directory path.
        FileLocationDto[] uploadedFiles = contracts
            .Where(x => x.FileCategory == FileCategoryEnum.LandmarkObjectManagerTaskAttachment)
            .Select(x => new FileLocationDto(x.FileId))
            .ToArray();
        // No archive is created when none of the files were stored as task uploads.
        if (uploadedFiles.Any())
        {
            IDocumentArchive documentArchive = await this.fileCategoryDocumentArchiveFactory.Create(FileCategoryEnum.LandmarkObjectManagerTaskAttachment);
            await documentArchive.DeleteFiles(uploadedFiles);
        }
    }
}
