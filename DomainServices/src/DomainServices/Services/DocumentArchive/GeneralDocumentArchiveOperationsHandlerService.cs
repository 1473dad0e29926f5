/*
 * Converts document archive files and directories into outgoing synchronization events, and
 * applies incoming create, rename, delete and chunk operations. On the send side, a directory is
 * walked depth-first: its create and share-settings events come first, then those of its
 * subdirectories and files. A file yields create, share-settings, then content chunk events in
 * that order, so a receiver sees metadata before content. On the receive side, each handler takes
 * a JObject, deserializes the contract and dispatches to the directory or file service. Chunks are
 * stored in the chunk repository until the one whose Order reaches TotalChunks, which merges them
 * into the file content.
 */
using Common.Enums.EntityEnums;
using DocumentArchive.Abstractions.Dtos;
namespace DomainServices.Services.DocumentArchive;

using global::Common.Enums;
using global::Contracts.DocumentArchive;
using DomainServices.Contracts.DocumentArchive;
using DomainServices.Contracts.DocumentArchive.Directories;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Security.Sessions;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Framework.DataAccess.DataContext.Repositories;
using Newtonsoft.Json.Linq;

public class GeneralDocumentArchiveOperationsHandlerService : IDocumentArchiveOperationsHandlerService
{
    private readonly IDocumentArchiveShareService documentArchiveShareService;
    /// <summary>
    /// Holds received chunks, keyed by FileId and Order, until the final chunk arrives; the rows
    /// read for a merge are deleted after the merged content is saved.
    /// </summary>
    private readonly IRepository<ReceivedDocumentArchiveSynchronizationEvent> chunksReposotory;
    private readonly IDocumentArchiveFileService documentArchiveFileService;
    private readonly IDocumentArchiveDirectoryService documentArchiveDirectoryService;
    private readonly IUserSessionManager userSessionManager;
    private readonly IFileCategoryMappingService fileCategoryMappingService;

    public GeneralDocumentArchiveOperationsHandlerService(IDocumentArchiveShareService documentArchiveShareService
                                                          , IRepository<ReceivedDocumentArchiveSynchronizationEvent>  chunksReposotory
                                                          , IDocumentArchiveFileService documentArchiveFileService
                                                          , IDocumentArchiveDirectoryService documentArchiveDirectoryService
                                                          , IUserSessionManager userSessionManager
                                                          , IFileCategoryMappingService fileCategoryMappingService)
    {
        this.documentArchiveShareService = documentArchiveShareService;
        this.chunksReposotory = chunksReposotory;
        this.documentArchiveFileService = documentArchiveFileService;
        this.documentArchiveDirectoryService = documentArchiveDirectoryService;
        this.userSessionManager = userSessionManager;
        this.fileCategoryMappingService = fileCategoryMappingService;
    }

    /// <summary>
    /// Returns an empty list when the contract is not a DocumantArchiveBaseSendReceiveContract;
    /// documentData is used only when the contract is a file, and replaces reading that file's
    /// stored content.
    /// </summary>
    public async Task<IEnumerable<BaseSynchronizationEvent>> GetSendEvents(object contract, byte[] documentData)
    {
        // The session's SiteId is stamped on every event produced below; a null SiteId stays null.
        var session = await userSessionManager.GetCurrentUserSession();
        var siteId = session.SiteId;
        var events = new List<BaseSynchronizationEvent>();
        if (contract is DocumantArchiveBaseSendReceiveContract c && c != null)
        {
            if (c.IsDirectory)
                events.AddRange(await GetDirectoryEvents(c.Id, siteId));
            else
                events.AddRange(await GetFileEvents(c.Id, siteId, documentData));
        }

        return events;
    }

    /// <summary>
    /// Payloads that are not a JObject, or that deserialize to null, are ignored without error.
    /// </summary>
    public async Task HandelReceivedChunk(object contract)
    {
        if (contract is JObject jobject)
        {
            var c = jobject.ToObject<DocumantArchiveBaseSendReceiveContract>();

            if (c != null)
                await AddChunckToFile(c);
        }
    }

    private async Task AddChunckToFile(DocumantArchiveBaseSendReceiveContract contract)
    {
        // Metadata is read first so that chunks for a file already at 100 percent are dropped,
        // which keeps a repeated final chunk from merging again.
        var meta = await documentArchiveFileService.GetFileMetadata(new FileLocationDto(contract.Id));

        if (meta.Completed >= 100)
            return;

        // Orders start at 1 on the send side, so with TotalChunks 3, orders 1 and 2 are stored and
        // order 3 triggers the merge; with a single chunk, order 1 goes straight to the merge.
        if (contract.Order < contract.TotalChunks)
        {
            await AddChunkToDataBase(contract);
        }
        else
        {
            await MergeChunksAndSaveFile(contract);
        }
    }

    /// <summary>
    /// The content is built from whichever chunks are stored at this moment, in ascending Order,
    /// followed by the incoming final chunk, which is never stored itself; there is no count check
    /// against TotalChunks.
    /// </summary>
    private async Task MergeChunksAndSaveFile(DocumantArchiveBaseSendReceiveContract contract)
    {
        // Collects exactly the rows that were read, so only those rows are deleted after the save.
        var chunks = new List<ReceivedDocumentArchiveSynchronizationEvent>();

        using (var stream = new MemoryStream())
        {
            await foreach (var chunk in chunksReposotory.GetMany(c => c.FileId == contract.Id).OrderBy(c => c.Order).AsAsyncEnumerable())
            {
                await stream.WriteAsync(chunk.Chunk, 0, chunk.Chunk.Length);
                chunks.Add(chunk);
            }

            await stream.WriteAsync(contract.Chunk, 0, contract.Chunk.Length);

            await documentArchiveFileService.CreateFileContent(contract.Id, stream.ToArray());

            // Deletion comes after CreateFileContent, so if saving throws, the stored chunks
            // remain in the repository.
            await chunksReposotory.DeleteRangeAsync(chunks);
        }
    }
    private async Task AddChunkToDataBase(DocumantArchiveBaseSendReceiveContract contract)
    {
        // A chunk already stored for the same FileId and Order is ignored, so a resent chunk
        // neither duplicates data nor reports progress again.
        if (chunksReposotory.Any(c => c.FileId == contract.Id && c.Order == contract.Order))
            return;
        
        await chunksReposotory.AddAsync(new ReceivedDocumentArchiveSynchronizationEvent()
        {
            FileId = contract.Id,
            Chunk = contract.Chunk,
            Order = contract.Order
        });

        // The cast truncates the result: Order 2 of TotalChunks 3 gives 66.67, which becomes 66.
        var percent = (int)(((double)contract.Order / (double)contract.TotalChunks) * 100);

        // Keeps the stored value below the 100 that AddChunckToFile and GetFileEvents treat as
        // complete.
        if (percent >= 100)
            percent = 99;

        await documentArchiveFileService.ChangeFileCompletionPercentage(contract.Id, percent);
    }

    public async Task HandelDelete(object contract)
    {
        if (contract is JObject jobject)
        {
            // Unlike create and chunk payloads, delete payloads are a
            // DocumentArchiveOperationContract whose inner Contract is deserialized a second time.
            var c = jobject.ToObject<DocumentArchiveOperationContract>();
            var fc = (c.Contract as JObject)?.ToObject<DocumantArchiveBaseSendReceiveContract>();

            if (fc != null)
            {
                if (fc.IsDirectory)
                    await DeleteDirectory(fc);
                else
                    await DeleteFile(fc);
            }
        }
    }

    private async Task DeleteFile(DocumantArchiveBaseSendReceiveContract contract)
    {
        // Deleting a file that has no metadata does nothing, so a repeated delete event is
        // harmless.
        var file = await documentArchiveFileService.GetFileMetadata(new FileLocationDto(contract.Id));

        if (file != null)
            await documentArchiveFileService.DeleteFile(new FileLocationContract()
            {
                ParentDirectoryPath = contract.Parent is not null ? contract.Parent.ToString() : null,
                FileId = contract.Id
            });
    }
    private async Task DeleteDirectory(DocumantArchiveBaseSendReceiveContract contract)
    {
        // The existence check and the delete use the same location, with ShowForMap taken from
        // UseOnMap.
        var exists = await documentArchiveDirectoryService.IsDirectoryExists(new DirectoryLocationContract()
        {
            DirectoryPath = contract.Id.ToString(),
            ShowForMap = contract.UseOnMap
        });

        if (exists)
            await documentArchiveDirectoryService.DeleteDirectory(new DirectoryLocationContract()
            {
                DirectoryPath = contract.Id.ToString(),
                ShowForMap = contract.UseOnMap
            });
    }

    /// <summary>
    /// A directory is created in full here, but for a file only its metadata is created; its
    /// content arrives later through chunk events.
    /// </summary>
    public async Task HandelCreate(object contract)
    {

        if (contract is JObject jobject)
        {
            var c = jobject.ToObject<DocumantArchiveBaseSendReceiveContract>();

            if (c != null)
            {
                if (c.IsDirectory)
                    await CreateDirectory(c);
                else
                    await CreateFile(c);
            }
        }
    }

    private async Task CreateFile(DocumantArchiveBaseSendReceiveContract contract)
    {
        await documentArchiveFileService.CreateFileMetaDate(contract.FileMetadata);
    }
    private async Task CreateDirectory(DocumantArchiveBaseSendReceiveContract contract)
    {

        // The directory's Guid becomes its path, and the parent Guid, when present, becomes the
        // parent path.
        await documentArchiveDirectoryService.CreateDirectory(new CreateDirectoryContract()
        {
            DirectoryPath = contract.Id.ToString(),
            DirectoryName = contract.Name,
            ParentDirectoryPath = contract.Parent is not null ? contract.Parent.ToString() : null,
            UseOnMap = contract.UseOnMap,
            MainDepartmentId = contract.MainDepartmentId
        }, true);
    }

    /// <summary>
    /// Uses the same two-level payload as HandelDelete: directories are renamed by their Id path
    /// string, files by FileId.
    /// </summary>
    public async Task HandelRename(object contract)
    {
        if (contract is JObject jobject)
        {
            var c = jobject.ToObject<DocumentArchiveOperationContract>();
            var fc = (c.Contract as JObject)?.ToObject<DocumantArchiveBaseSendReceiveContract>();
            if (fc != null)
            {
                if (fc.IsDirectory)
                {
                    await documentArchiveDirectoryService.RenameDirectory(new RenameDirectoryContract()
                    {
                        DirectoryPath = fc.Id.ToString(),
                        NewName = fc.Name
                    });
                }
                else
                {
                    await documentArchiveFileService.RenameFile(new RenameFileContract()
                    {
                        FileId = fc.Id,
                        NewName = fc.Name
                    });
                }
            }
        }
    }

    private async Task<IEnumerable<BaseSynchronizationEvent>> GetFileEvents(Guid Id, Guid? siteId, byte[] documentData)
    {
        var events = new List<BaseSynchronizationEvent>();
        var file = await documentArchiveFileService.GetFileMetadata(new FileLocationDto(Id));
        // A file without metadata yields no events.
        if (file is null)
            return events;

        // An incomplete file throws instead of sending partial content; inside a directory walk
        // this aborts the whole GetSendEvents call.
        if (file.Completed < 100)
            throw new FileNotCompletedException();

        // documentData takes precedence over stored content; if both are null, an empty array is
        // used below and no chunk events are produced.
        var fileContent = documentData ?? (await documentArchiveFileService.GetFileContent(new FileLocationDto(Id)))?.Content;

        var contract = new DocumantArchiveBaseSendReceiveContract()
        {
            Id = Id,
            IsDirectory = false,
            FileMetadata = file
        };

        // The create event carries the full metadata that CreateFile applies on the receiving
        // side.
        events.Add(GetEvent(contract, Id, SynchronizationEventType.DocumentArchive_Create, siteId));

        var shareform = await documentArchiveShareService.GetShareForm(Id, true);
        events.Add(GetEvent(new DocumentArchiveShareFormInputContract()
        {
            ObjectIds = new List<DocumentArchiveShareContract>() { new DocumentArchiveShareContract() { Id = Id, IsDirectory = false } },
            DepartmentValues = shareform.DepartmentValues
        }, Id, SynchronizationEventType.DocumentArchive_UpdateShareSettings, siteId));

        // Chunk events follow create and share settings, so the metadata exists before
        // AddChunckToFile reads it.
        events.AddRange(SplitFileToEvents(fileContent ?? Array.Empty<byte>(), Id, siteId));

        return events;
    }
    /// <summary>
    /// A lazy iterator over 16 KiB slices: 40000 bytes gives slices of 16384, 16384 and 7232 bytes,
    /// and totalChunks is ceil(2.44), which is 3. Empty content gives totalChunks 0 and no events.
    /// </summary>
    private IEnumerable<BaseSynchronizationEvent> SplitFileToEvents(byte[] fileContent, Guid fileId, Guid? siteId)
    {
        const int chunkSize = 1024 * 16;

        // Order starts at 1, so the last chunk's Order equals totalChunks, which is the receiver's
        // merge condition.
        var totalChunks = (int)Math.Ceiling(fileContent.Length / (double)chunkSize); int order = 1;

        for (int i = 0; i < fileContent.Length; i += chunkSize)
        {
            int currentChunkSize = Math.Min(chunkSize, fileContent.Length - i);
            byte[] chunk = new byte[currentChunkSize];
            Array.Copy(fileContent, i, chunk, 0, currentChunkSize);
            // Each chunk event carries the whole file length as its Size, not the length of the
            // chunk.
            yield return GetChunkEvent(chunk, order, fileContent.Length, fileId, totalChunks, siteId);
            order++;
        }
    }
    private BaseSynchronizationEvent GetChunkEvent(byte[] chunk, int order, int fileContentSizeBytes, Guid fileId, int total, Guid? siteId)
    {
        var contract = new DocumantArchiveBaseSendReceiveContract()
        {
            Id = fileId,
            IsDirectory = false,
            Chunk = chunk,
            Size = fileContentSizeBytes,
            Order = order,
            TotalChunks = total
        };

        return GetEvent(contract, fileId, SynchronizationEventType.DocumentArchive_AddChunck, siteId);
    }
    private async Task<IEnumerable<BaseSynchronizationEvent>> GetDirectoryEvents(Guid Id, Guid? siteId)
    {
        var events = new List<BaseSynchronizationEvent>();
        // A missing directory yields no events; lookups always use ShowForMap false.
        if (!await documentArchiveDirectoryService.IsDirectoryExists(
                    new DomainServices.Contracts.DocumentArchive.Directories.DirectoryLocationContract()
                    {
                        DirectoryPath = Id.ToString(),
                        ShowForMap = false
                    }))
            return events;
        var dir = await documentArchiveDirectoryService.ListDirectory(
            new DomainServices.Contracts.DocumentArchive.Directories.DirectoryLocationContract()
            {
                DirectoryPath = Id.ToString(),
                ShowForMap = false
            });

        var contract = new DocumantArchiveBaseSendReceiveContract()
        {
            Id = Id,
            Parent = string.IsNullOrEmpty(dir.ParentDirectoryPath) ? null : new Guid(dir.ParentDirectoryPath),
            IsDirectory = true,
            MainDepartmentId = dir.MainDepartmentId,
            Name = dir.DirectoryName,
            UseOnMap = dir.UseOnMap,
            FileCategory = fileCategoryMappingService.GetFileCategoryIdentifier(FileCategoryEnum.DocumentArchive)
        };
        events.Add(GetEvent(contract, Id, SynchronizationEventType.DocumentArchive_Create, siteId));

        var shareform = await documentArchiveShareService.GetShareForm(Id, true);
        events.Add(GetEvent(new DocumentArchiveShareFormInputContract()
        {
            ObjectIds = new List<DocumentArchiveShareContract>() { new DocumentArchiveShareContract() { Id = Id, IsDirectory = true } },
            DepartmentValues = shareform.DepartmentValues
        }, Id, SynchronizationEventType.DocumentArchive_UpdateShareSettings, siteId));

        // Recursion happens after this directory's own events are added, so parents precede their
        // children in the event list.
        foreach (var directory in dir.Directories)
            events.AddRange(await GetDirectoryEvents(new Guid(directory.DirectoryPath), siteId));

        foreach (var file in dir.Files)
            events.AddRange(await GetFileEvents(file.FileId, siteId, null));

        return events;
    }
 
    /// <summary>
    /// Every event is stamped as General and uses the object's Guid as its key. A null site id is
    /// passed through unchanged.
    /// </summary>
    private BaseSynchronizationEvent GetEvent(object shareContract, Guid key, SynchronizationEventType eventType, Guid? siteId)
    {
        // Wraps every payload, so each outgoing event carries a DocumentArchiveOperationContract
        // whose Contract holds the actual payload.
        var contract = new DocumentArchiveOperationContract
        {
            Contract = shareContract,
            SenderReceiverType = DomainModel.Enums.DocumentArchiveSenderReceiverType.General
        };

        return new BaseDocumentArchiveSynchronizationEvent(eventType,
                                                           SynchronizationEventCategory.DocumentArchive,
                                                           key,
                                                           contract, key, null, siteId is null ? null : siteId.Value);
    }
}
