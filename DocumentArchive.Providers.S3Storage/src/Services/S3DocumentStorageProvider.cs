/*
 * Stores an archive of directories and files in a single S3 bucket. A file is an object whose
 * custom metadata headers, written by FileMetaData, carry its id and attributes. A directory is a
 * key prefix whose own attributes are read and written through DirectoryMetaData. Images can also
 * get a sibling "<name><ext>.thumbnail" object. SetExecutionContext must finish before anything
 * else, because it builds the shared AmazonS3Client and sets the bucket settings that every other
 * method reads. There is no index by file id, so FindFileById and the search methods page through
 * every object in the bucket and parse each one's metadata; attribute changes copy an object onto
 * its own key with REPLACE metadata, and renames are copy-then-delete.
 */
using Amazon.S3;
using Amazon.S3.Model;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals.Thubmnails;
using DocumentArchive.Providers.S3Storage.Models;
using DocumentArchive.Providers.S3Storage.Utilities;
using DomainServices.Interfaces.DocumentArchive;
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace DocumentArchive.Providers.S3Storage.Services;

/// <summary>
/// One instance serves one bucket configuration. The semaphore only guards the first-time setup,
/// not the S3 calls made afterwards by the other methods.
/// </summary>
internal class S3DocumentStorageProvider : IDocumentStorageProvider, IDocumentArchive
{
    /// <summary>
    /// Async lock created in the constructor with a count of one; it serialises the first-time
    /// setup in SetExecutionContext.
    /// </summary>
    private readonly SemaphoreSlim semaphore;
    /// <summary>
    /// Read before taking the lock and again after it; volatile keeps the unlocked read from seeing
    /// a stale false after another caller finished setup. It is set only after the bucket check, so
    /// an exception before that point lets the next call retry.
    /// </summary>
    private volatile bool initialised;
    /// <summary>
    /// Null until SetExecutionContext succeeds; supplies the bucket name, service URL, credentials
    /// and site code used by every operation.
    /// </summary>
    private S3StoragePolicyExecutionContext executionContext;
    /// <summary>
    /// Built once from the execution context; every S3 request in this class goes through it.
    /// </summary>
    private IAmazonS3? s3Client;

    /// <summary>
    /// Returns the context object stored by SetExecutionContext, which is null before that call
    /// despite the non-nullable type.
    /// </summary>
    public S3StoragePolicyExecutionContext Ctxt => executionContext;

    /// <summary>
    /// Returns the client created in SetExecutionContext; the constructor assigns null!, so it is
    /// null until setup has run.
    /// </summary>
    public IAmazonS3 S3Client => s3Client;

    /// <summary>
    /// Double-checked setup. The unlocked check lets calls after initialisation return at once, and
    /// the second check inside the semaphore stops two concurrent first calls from each building a
    /// client. Once initialised, later calls return without looking at their argument, so the first
    /// context stays in force for the life of the instance.
    /// </summary>
    public async Task SetExecutionContext(IDocumentStorageExecutionContext effectiveContext)
    {
        if (!initialised)
        {
            await semaphore.WaitAsync();

            try
            {
                if (!initialised)
                {
                    // Only the S3 flavour of the context is accepted; any other implementation
                    // throws DocumentArchiveException naming both type names, and the provider
                    // stays uninitialised.
                    if (effectiveContext is not S3StoragePolicyExecutionContext s3ExecutionContext)
                        throw new DocumentArchiveException($"Invalid document storage execution context type '{effectiveContext.GetType().Name}' provided to document storage provider type '{GetType().Name}'");

                    executionContext = s3ExecutionContext;

                    var s3Config = new AmazonS3Config
                    {
                        ServiceURL = executionContext.ServiceUrl,
                        ForcePathStyle = executionContext.ForcePathStyle,
                        UseHttp = executionContext.ServiceUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                    };

                    // Static credentials taken from the context; the client is kept for the
                    // lifetime of the instance and never rebuilt.
                    s3Client = new AmazonS3Client(
                        executionContext.AccessKeyId,
                        executionContext.SecretAccessKey,
                        s3Config
                    );

                    // Runs before initialised is set, so callers waiting on the semaphore see the
                    // flag only after the bucket check has finished.
                    await EnsureBucketExists();
                    initialised = true;
                }
            }
            finally
            {
                // Released in finally so an exception during setup does not leave the semaphore
                // held and block every later call.
                semaphore.Release();
            }
        }
    }

    /// <summary>
    /// Sends HEAD for the bucket and creates it only when that did not return 200 OK. Both steps
    /// swallow every exception, so a bucket that cannot be reached or created is not reported here
    /// and only shows up on the first later request.
    /// </summary>
    private async Task EnsureBucketExists()
    {
        try
        {
            var headBucket = await s3Client.HeadBucketAsync(new HeadBucketRequest { BucketName = executionContext.BucketName });
            if (headBucket != null && headBucket.HttpStatusCode == HttpStatusCode.OK)
                return;
        }
        catch
        {
        }

        try
        {
            // Also reached when HEAD threw, for example on a missing bucket or a permission error;
            // an error from this PUT, such as a bucket that already exists, is ignored as well.
            await s3Client.PutBucketAsync(executionContext.BucketName);
        }
        catch
        {
        }
    }

    private readonly IDocumentArchiveShareService documentArchiveShareService;
    private readonly IThumbnailGenerator thumbnailGenerator;

    /// <summary>
    /// The share service feeds the department filter in SearchFiles and the generator feeds
    /// thumbnail creation; the S3 fields start as null! and are only filled by SetExecutionContext.
    /// </summary>
    public S3DocumentStorageProvider(IDocumentArchiveShareService documentArchiveShareService, IThumbnailGenerator thumbnailGenerator)
    {
            this.documentArchiveShareService = documentArchiveShareService;
            this.thumbnailGenerator = thumbnailGenerator;
            semaphore = new SemaphoreSlim(1, 1);
            executionContext = null!;
            s3Client = null!;
    }

    /// <summary>
    /// Rewrites only the directory's metadata object. It is copied onto its own key with REPLACE,
    /// so the header set produced by CopyMetadata replaces the old headers while the content stays
    /// the same.
    /// </summary>
    public async Task ChangeDirectoryMainDepartmentId(Guid? newDepartmentId, string directoryPath)
    {
        if (string.IsNullOrEmpty(directoryPath))
            throw new ArgumentNullException(nameof(directoryPath));

        var metadata = await DirectoryMetaData.FromFile(this, directoryPath, false);

        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = metadata.MetaFileKey,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = metadata.MetaFileKey,
            MetadataDirective = S3MetadataDirective.REPLACE
        };
        // A null argument clears the department. The value is applied to the loaded metadata
        // before its headers are copied into the request below.
        if (newDepartmentId is not null)
            metadata.MainDepartmentId = newDepartmentId.Value;
        else
            metadata.MainDepartmentId = null;

        // CopyMetadata fills the request's header collection from the metadata object, so it has
        // to run after the department change above.
        metadata.CopyMetadata(copyRequest.Metadata);
        await s3Client.CopyObjectAsync(copyRequest);
    }

    /// <summary>
    /// Returns null when no directory metadata exists for the path; an empty path throws instead of
    /// meaning the root.
    /// </summary>
    public async Task<Guid?> GetDirectoryMainDepartmentId(string directoryPath)
    {
        if (string.IsNullOrEmpty(directoryPath))
            throw new ArgumentNullException(nameof(directoryPath));

        var metadata = await DirectoryMetaData.FromFile(this, directoryPath, false);
        return metadata?.MainDepartmentId;
    }

    /// <summary>
    /// Lists the bucket root, which this class addresses with an empty directory path.
    /// </summary>
    public async Task<DirectoryMetadataDto> ListRootDirectory(bool showForMap)
    {
        return await ListDirectory(string.Empty, showForMap);
    }

    /// <summary>
    /// Builds a listing from one metadata lookup plus a "/"-delimited S3 listing of the directory's
    /// prefix. Common prefixes become subdirectories and direct objects become files, page by page
    /// until the response is no longer truncated.
    /// </summary>
    public async Task<DirectoryMetadataDto> ListDirectory(string directoryPath, bool showForMap)
    {
        // The string form of Guid.Empty is accepted as another name for the root.
        if (directoryPath == Guid.Empty.ToString())
        {
            directoryPath = string.Empty;
        }
        // Unlike the other lookups in this class, listing passes true as FromFile's last argument.
        var canCreateDirectory = true;

        var metadata = await DirectoryMetaData.FromFile(this, directoryPath, canCreateDirectory);
        // A null metadata result yields an empty DTO rather than an exception.
        if (metadata == null) // when list directory is not exist
        {
            return new DirectoryMetadataDto();
        }

        var dto = metadata.ToDto();

        // Lista obiektów w S3 z prefiksem
        var listRequest = new ListObjectsV2Request
        {
            BucketName = executionContext.BucketName,
            Prefix = metadata.GetS3PathPrefix(),
            Delimiter = "/" // Zwraca tylko bezpośrednie obiekty i "pod-katalogi" jako CommonPrefixes
        };

        ListObjectsV2Response listResponse;
        // Each response's NextContinuationToken is written back into the same request object; the
        // loop ends when IsTruncated is false or missing.
        do
        {
            listResponse = await s3Client.ListObjectsV2Async(listRequest);

            // Przetwórz "katalogi" (CommonPrefixes)
            if (listResponse.CommonPrefixes != null)
            {
                foreach (var subDirectoryPath in listResponse.CommonPrefixes)
                {
                    try
                    {
                        // Each common prefix string is passed straight to FromFile as a directory
                        // path. Prefixes that return no metadata are skipped, and any exception
                        // drops only that one entry.
                        var subDirectory = await DirectoryMetaData.FromFile(this, subDirectoryPath, false);
                        if (subDirectory == null)
                        {
                            continue;
                        }
                        dto.Directories.Add(subDirectory.ToDto());
                    }
                    catch
                    {
                        // Skip folders without metadata or with other errors
                    }
                }
            }

            // Przetwórz pliki
            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    // Directory metadata and thumbnail objects sit under the same prefix but are
                    // not files, so they are filtered out by suffix before parsing.
                    if (s3Object.Key.EndsWith(".metadata"))
                        continue; // Pomijamy obiekty metadanych katalogów
                    if (s3Object.Key.EndsWith(".thumbnail"))
                        continue; // Pomijamy miniatury plików

                    try
                    {
                        // A file whose metadata fails to parse is left out of the listing instead
                        // of failing the whole listing.
                        var file = await FileMetaData.FromS3Object(this, s3Object);
                        dto.Files.Add(file.ToDto());
                    }
                    catch
                    {
                        // Skip files without valid metadata
                    }
                }
            }

            listRequest.ContinuationToken = listResponse.NextContinuationToken;
        }
        while (listResponse.IsTruncated.GetValueOrDefault());

        return dto;
    }

    /// <summary>
    /// Mission directories live at "&lt;site code&gt;/missions/&lt;mission id&gt;/"; for example,
    /// site code "S1" gives "S1/missions/&lt;id&gt;/".
    /// </summary>
    public async Task<DirectoryMetadataDto> ListMissionDirectory(Guid missionId, DocumentArchiveConstantsContentTypes contentTypes)
    {
        string directoryPath = $"{executionContext.SiteCode}/missions/{missionId}/";
        return await ListDirectory(directoryPath, false);
    }

    /// <summary>
    /// If a directory is already found at the target path, it is returned, so repeated calls do not
    /// create duplicates. Otherwise an empty-bodied metadata object with a fresh id is written
    /// under the parent.
    /// </summary>
    public async Task<DirectoryOperationResultDto> CreateDirectory(string parentDirectoryPath, string name, bool useOnMap, string path, bool ignoreParentIfNotExists, Guid? mainDepartmentId = default)
    {
        // Paths longer than 260 characters are rejected; a null or empty path means it is derived
        // from the parent and the name below.
        if (!string.IsNullOrEmpty(path) && path.Length > 260)
            throw new DocumentArchiveException("The specified path exceeds the maximum length of 260 characters.");

        // A null parent is normalised to the empty string, which is the root.
        if (string.IsNullOrEmpty(parentDirectoryPath))
            parentDirectoryPath = "";
        if (string.IsNullOrEmpty(path)) {
            // If no explicit path is given, the path is built from the sanitized name, the same
            // name the new key below uses.
            path = S3PathUtility.CombinePath(parentDirectoryPath, PathSanitizer.SanitizePath(name));
        }
        var pathMetadata = await DirectoryMetaData.FromFile(this, path, false);
        // A hit returns the stored directory's own path, parent and name, not the arguments as
        // passed.
        if (pathMetadata != null) {
           var dto = pathMetadata.ToDto();
           return new DirectoryOperationResultDto {
               DirectoryPath = dto.DirectoryPath,
               ParentDirectoryPath = dto.ParentDirectoryPath,
               Name = dto.DirectoryName
           };
        }

        // Sprawdzenie czy katalog rodzicielski istnieje
        var metadata = await DirectoryMetaData.FromFile(this, parentDirectoryPath, false);
        // A missing parent throws unless ignoreParentIfNotExists is set; in that case the
        // directory is created under a parent that has no metadata.
        if (metadata == null && !ignoreParentIfNotExists)
            throw new DocumentArchiveDirectoryNotFoundException(parentDirectoryPath);

        var sanitizedName = PathSanitizer.SanitizePath(name);

        // Each new directory gets a fresh GUID; DeleteDirectory later collects these ids in its
        // result.
        var newDirectoryMetadata = new DirectoryMetaData
        {
            Id = Guid.NewGuid(),
            UseOnMap = useOnMap,
            MainDepartmentId = mainDepartmentId
        };

        // Prefiks dla nowego katalogu
        var newPath = S3PathUtility.CombinePath(parentDirectoryPath, sanitizedName);

        // Utworzenie obiektu w S3, oznaczającego katalog (typowy trik: obiekt zakończony "/")
        var request = new PutObjectRequest
        {
            BucketName = executionContext.BucketName,
            Key = newDirectoryMetadata.GetS3Key(newPath),
            ContentBody = string.Empty
        };
        // The directory's id, map flag and department travel as metadata headers on an object
        // whose body is empty.
        newDirectoryMetadata.CopyMetadata(request.Metadata);

        await s3Client.PutObjectAsync(request);
        // The result reports the combined parent-plus-sanitized-name path, the same base used for
        // the key above.
        return new DirectoryOperationResultDto { 
            DirectoryPath = newPath,
            ParentDirectoryPath = parentDirectoryPath,
            Name = sanitizedName
        };
    }

    /// <summary>
    /// Renames by moving every object under the old prefix to the same relative key under the new
    /// prefix, then deleting the originals. The listing has no delimiter, so objects at any depth
    /// move. S3 has no rename, so this costs one copy per object.
    /// </summary>
    public async Task<DirectoryOperationResultDto> RenameDirectory(string newName, string directoryPath, bool useOnMap)
    {
        // Throws when the directory has no metadata, before any object is touched.
        var metadata = await DirectoryMetaData.FromFile(this, directoryPath, false);
        if (metadata == null)
            throw new DocumentArchiveDirectoryNotFoundException(directoryPath);

        // Sprawdzamy nową nazwę
        var sanitizedNewName = PathSanitizer.SanitizePath(newName);

        // Pobranie katalog rodzica
        var normalizedDirectoryPath = S3PathUtility.NormalizePath(directoryPath, true);
        // The renamed directory stays under the same parent; only the last path segment changes.
        var parentDirectoryPath = S3PathUtility.GetParentPath(normalizedDirectoryPath);

        var newDirectoryPath = S3PathUtility.CombinePath(parentDirectoryPath, sanitizedNewName);

        // Zmiana nazwy = skopiowanie wszystkich obiektów z prefiksu
        var oldPrefix = S3PathUtility.NormalizePrefix(normalizedDirectoryPath);
        // If the new prefix equals the old one, every object is left where it is. If the new
        // prefix starts with the old one, the
        // listing can also pick up freshly copied objects.
        var newPrefix = S3PathUtility.NormalizePrefix(newDirectoryPath);

        // Originals are collected and removed only after every copy succeeded, so an exception
        // during copying leaves the old objects in place.
        var objectsToDelete = new List<KeyVersion>();
        string? continuationToken = null;

        // Iteracja po wszystkich obiektach z prefiksem
        do
        {
            var listRequest = new ListObjectsV2Request
            {
                BucketName = executionContext.BucketName,
                Prefix = oldPrefix,
                ContinuationToken = continuationToken
            };

            var listResponse = await s3Client.ListObjectsV2Async(listRequest);

            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    // Nowa ścieżka obiektu
                    var newKey = newPrefix + s3Object.Key.Substring(oldPrefix.Length);
                    // Key mapping example: with oldPrefix "a/b/" and newPrefix "a/c/", "a/b/x.pdf"
                    // becomes "a/c/x.pdf". A key that maps to itself is neither copied nor queued
                    // for deletion. The COPY directive carries each object's existing metadata to
                    // its new key unchanged.
                    if (newKey == s3Object.Key)
                        continue;

                    // Kopiowanie obiektu
                    await s3Client.CopyObjectAsync(new CopyObjectRequest
                    {
                        SourceBucket = executionContext.BucketName,
                        SourceKey = s3Object.Key,
                        DestinationBucket = executionContext.BucketName,
                        DestinationKey = newKey,
                        MetadataDirective = S3MetadataDirective.COPY
                    });

                    // Zapamiętanie oryginalnego klucza do usunięcia
                    objectsToDelete.Add(new KeyVersion { Key = s3Object.Key });
                }
            }

            // This loop stops on an empty continuation token rather than on IsTruncated, unlike
            // the other listings in this class.
            continuationToken = listResponse.NextContinuationToken;
        }
        while (!string.IsNullOrEmpty(continuationToken));

        // Usunięcie starych obiektów
        foreach (var batch in objectsToDelete.Chunk(1000))
        {
            // One DeleteObjects request takes at most 1000 keys, hence the chunking.
            await s3Client.DeleteObjectsAsync(new DeleteObjectsRequest
            {
                BucketName = executionContext.BucketName,
                Objects = batch.ToList()
            });
        }

        return new DirectoryOperationResultDto {  
            DirectoryPath = newDirectoryPath,
            ParentDirectoryPath= parentDirectoryPath,
            Name = sanitizedNewName
        };
    }

    /// <summary>
    /// Collects the ids of the directory and of everything beneath it, then deletes every object
    /// under its prefix, thumbnails included, in batches of 1000. The collected id list is the
    /// return value.
    /// </summary>
    public async Task<List<Guid>> DeleteDirectory(string directoryPath)
    {
        if (string.IsNullOrEmpty(directoryPath))
            throw new ArgumentNullException(nameof(directoryPath));

        // Pobranie metadanych katalogu
        var metadata = await DirectoryMetaData.FromFile(this, directoryPath, false);
        if (metadata == null)
            throw new DocumentArchiveDirectoryNotFoundException(directoryPath);

        // Prefiks do wyszukania
        var deletedIds = new List<Guid>();
        // The directory's own id comes first when its metadata has one.
        if (metadata.Id.HasValue)
            deletedIds.Add(metadata.Id.Value);

        // The listing sets no delimiter, so nested directories and their files are included.
        var prefix = S3PathUtility.NormalizePrefix(directoryPath);

        // Lista do usunięcia
        var objectsToDelete = new List<KeyVersion>();

        // Iteracja wszystkich obiektów
        var listRequest = new ListObjectsV2Request
        {
            BucketName = executionContext.BucketName,
            Prefix = prefix
        };

        ListObjectsV2Response listResponse;
        do
        {
            listResponse = await s3Client.ListObjectsV2Async(listRequest);
            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    if (s3Object.Key.EndsWith(".metadata"))
                    {
                        // The directory path is the key without its ".metadata" suffix, e.g.
                        // "a/b/c.metadata" yields "a/b/c". A nested directory whose metadata does
                        // not load contributes no id, but its key is still deleted.
                        var dirMetadata = await DirectoryMetaData.FromFile(this, s3Object.Key.Substring(0, s3Object.Key.Length - ".metadata".Length), false);
                        if (dirMetadata?.Id != null && !deletedIds.Contains(dirMetadata.Id.Value))
                            deletedIds.Add(dirMetadata.Id.Value);
                    }
                    else if (!s3Object.Key.EndsWith(".thumbnail"))
                    {
                        // Every other object apart from thumbnails, including "/" markers, is parsed
                        // as file metadata here, unlike in the listing methods. An object that does
                        // not parse aborts the whole delete before anything is removed.
                        var fileMetadata = await FileMetaData.FromS3Object(this, s3Object);
                        // Contains keeps each id once; it is a linear search over the list for
                        // every object.
                        if (!deletedIds.Contains(fileMetadata.ToDto().Id))
                            deletedIds.Add(fileMetadata.ToDto().Id);
                    }

                    // Every listed key is queued for deletion, whatever kind of object it is.
                    objectsToDelete.Add(new KeyVersion { Key = s3Object.Key });
                }
            }

            listRequest.ContinuationToken = listResponse.NextContinuationToken;
        }
        while (listResponse.IsTruncated.GetValueOrDefault());

        // Usunięcie obiektów S3 w paczkach po max. 1000
        foreach (var batch in objectsToDelete.Chunk(1000))
        {
            // Deletion starts only after the whole listing was walked, so a failure while
            // collecting ids removes nothing.
            await s3Client.DeleteObjectsAsync(new DeleteObjectsRequest
            {
                BucketName = executionContext.BucketName,
                Objects = batch.ToList()
            });
        }

        return deletedIds;
    }

    /// <summary>
    /// Deletes each distinct path in turn through DeleteDirectory and merges the id lists without
    /// duplicates. Paths run one after another; if one throws, directories already handled stay
    /// deleted and the exception replaces the result.
    /// </summary>
    public async Task<List<Guid>> DeleteDirectories(params string[] directoryPaths)
    {
        if (directoryPaths == null)
            throw new ArgumentNullException(nameof(directoryPaths));

        var allDeletedIds = new List<Guid>();

        // Distinct removes exact duplicate strings only; differently spelled paths are each passed
        // on.
        foreach (var directoryPath in directoryPaths.Distinct())
        {
            var deletedIds = await DeleteDirectory(directoryPath);
            foreach (var id in deletedIds)
            {
                if (!allDeletedIds.Contains(id))
                    allDeletedIds.Add(id);
            }
        }

        return allDeletedIds;
    }

    /// <summary>
    /// A path counts as a mission directory when it has metadata and its normalised form contains a
    /// missions segment, compared ignoring case. For example, "S1/missions/42" matches through
    /// "/missions/" and "missions/42" matches through the prefix test.
    /// </summary>
    public async Task<bool> IsMissionDirectory(string contractDirectoryPath)
    {
        if (string.IsNullOrEmpty(contractDirectoryPath))
            throw new ArgumentNullException(nameof(contractDirectoryPath));

        var metadata = await DirectoryMetaData.FromFile(this, contractDirectoryPath, false);
        
        // Without metadata the answer is false even for a mission-shaped path.
        if (metadata == null)
            return false;

        // Sprawdzamy ścieżkę - katalogi mission to zawsze mission/{id}
        var normalizedPath = S3PathUtility.NormalizePath(contractDirectoryPath, true);
        
        // Sprawdzamy czy zawiera segment /missions/ lub czy sama ścieżka zaczyna się od missions/
        return normalizedPath.Contains("/missions/", StringComparison.OrdinalIgnoreCase) ||
               normalizedPath.StartsWith("missions/", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Never throws for a bad path: empty input and any exception from the lookup both give false.
    /// </summary>
    public async Task<bool> IsDirectoryExists(string contractDirectoryPath)
    {
        if (string.IsNullOrEmpty(contractDirectoryPath))
            return false;

        try
        {            
            var metadata = await DirectoryMetaData.FromFile(this, contractDirectoryPath, false);

            return metadata != null;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Finds the file by id with a full bucket scan, rebuilds its key from the stored directory,
    /// name and extension, and buffers the whole object in memory before returning it.
    /// </summary>
    public async Task<FileDownloadDto> GetFile(FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        // Znajdź plik po ID w całym buckecie
        var fileMetadata = await FindFileById(fileLocation.FileId);            
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();
        // The key comes from the stored metadata, so FileId is the only part of the argument that
        // is used.
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        // Pobranie całego obiektu z S3
        var getObjectRequest = new GetObjectRequest
        {
            BucketName = executionContext.BucketName,
            Key = s3Key
        };

        using (var response = await s3Client.GetObjectAsync(getObjectRequest))
        using (var memoryStream = new MemoryStream())
        {
            await response.ResponseStream.CopyToAsync(memoryStream);
            // The download name joins name and extension, e.g. "report" and ".pdf" give
            // "report.pdf".
            return new FileDownloadDto
            {
                Name = dto.Name + dto.Extension,
                MimeType = dto.MimeType,
                SizeBytes = dto.SizeBytes,
                Content = memoryStream.ToArray()
            };
        }
    }

    /// <summary>
    /// Builds one in-memory ZIP from individually chosen file ids plus the full content of chosen
    /// directories; ids with no matching file are skipped without error.
    /// </summary>
    public async Task<FileDownloadDto> GetSelectedFiles(string directoryPath, IEnumerable<Guid> selectedFileIds, IEnumerable<string> selectedDirectories)
    {
        if (selectedFileIds == null)
            throw new ArgumentNullException(nameof(selectedFileIds));
        if (selectedDirectories == null)
            throw new ArgumentNullException(nameof(selectedDirectories));

        var fileIdsList = selectedFileIds.ToList();
        var selectedDirsList = selectedDirectories.ToList();
        
        var memoryStream = new MemoryStream();

        try
        {
            // leaveOpen true keeps the memory stream usable after the archive is disposed. The
            // archive writes its central directory only on dispose, so the bytes are read after
            // this using block ends.
            using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
            {
                // Pobierz indywidualnie wybrane pliki
                foreach (var fileId in fileIdsList)
                {
                    // Each id triggers its own full bucket scan, so the cost grows with the number
                    // of ids times the size of the bucket.
                    var fileMetadata = await FindFileById(fileId);
                    if (fileMetadata == null)
                        continue; // Pomiń nieistniejące pliki

                    var dto = fileMetadata.ToDto();
                    var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

                    // Pobranie małego obiektu z S3 i zapis do zip
                    using (var response = await s3Client.GetObjectAsync(executionContext.BucketName, s3Key))
                    {
                        // Entry names are the bare file name with extension, without any directory
                        // part.
                        var zipEntry = archive.CreateEntry(dto.Name + dto.Extension, CompressionLevel.Fastest);
                        using (var zipStream = zipEntry.Open())
                        {
                            await response.ResponseStream.CopyToAsync(zipStream);
                        }
                    }
                }

                // Pobierz zawartość wybranych katalogów
                foreach (var selectedDir in selectedDirsList)
                {
                    // Passing the directory as its own base makes entries relative to it, e.g.
                    // selecting "a/b" stores "a/b/c/d.pdf" as "c/d.pdf".
                    await AddDirectoryToZip(archive, selectedDir, selectedDir);
                }
            }

            memoryStream.Position = 0;
            return new FileDownloadDto
            {
                Name = "selected_files.zip",
                MimeType = "application/zip",
                SizeBytes = memoryStream.Length,
                Content = memoryStream.ToArray()
            };
        }
        finally
        {
            // The stream is disposed on success and on failure; the returned DTO holds its own
            // array from ToArray.
            await memoryStream.DisposeAsync();
        }
    }

    /// <summary>
    /// Zips the objects under one directory, recursively by default, and names the archive after
    /// the last path segment.
    /// </summary>
    public async Task<FileDownloadDto> GetFilesFromDirectory(string directoryPath, bool recursive = true)
    {
        if (string.IsNullOrEmpty(directoryPath))
            throw new ArgumentNullException(nameof(directoryPath));

        var memoryStream = new MemoryStream();

        try
        {
            using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
            {
                await AddDirectoryToZip(archive, directoryPath, directoryPath, recursive);
            }

            memoryStream.Position = 0;

            // Nazwa pliku ZIP na podstawie ścieżki katalogu
            var normalizedPath = directoryPath.Replace("\\", "/").TrimEnd('/');
            var lastSlashIndex = normalizedPath.LastIndexOf('/');
            // Example: "a\\b\\docs\\" becomes "a/b/docs" and yields "docs"; a path with no slash
            // is used whole.
            var directoryName = lastSlashIndex >= 0 ? normalizedPath.Substring(lastSlashIndex + 1) : normalizedPath;
            
            // A path made only of slashes, such as "/", trims to empty and falls back to
            // "download.zip".
            if (string.IsNullOrEmpty(directoryName))
                directoryName = "download";

            return new FileDownloadDto
            {
                Name = directoryName + ".zip",
                MimeType = "application/zip",
                SizeBytes = memoryStream.Length,
                Content = memoryStream.ToArray()
            };
        }
        finally
        {
            await memoryStream.DisposeAsync();
        }
    }

    /// <summary>
    /// Scans every object in the bucket, parses each file's metadata and keeps those that pass the
    /// name and department filters. Unlike ListDirectory, a parse failure here is not caught and
    /// ends the search.
    /// </summary>
    public async Task<IEnumerable<FileMetadataDto>> SearchFiles(FileSearchOptionsDto dto)
    {
        if (dto == null) throw new ArgumentNullException(nameof(dto));
        
        var results = new List<FileMetadataDto>();

        // A null share list from the service is treated as an empty set of shared ids.
        var allowedIds = documentArchiveShareService.GetAllowedIdsByShare()?.ToHashSet() ?? [];
        var currentDepartment = documentArchiveShareService.GetCurrentDepartmentStationId();

        // Lista wszystkich obiektów w buckecie
        var listRequest = new ListObjectsV2Request
        {
            BucketName = executionContext.BucketName
        };

        ListObjectsV2Response listResponse;
        do
        {
            listResponse = await s3Client.ListObjectsV2Async(listRequest);

            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    // Pomijamy obiekty będące katalogami lub metadanymi
                    if (s3Object.Key.EndsWith(".metadata") ||
                        s3Object.Key.EndsWith(".thumbnail") ||
                        s3Object.Key.EndsWith("/"))
                        continue;

                    var fileMetadata = await FileMetaData.FromS3Object(this, s3Object);
                    var fileDto = fileMetadata.ToDto();
                    
                    // Filtrujemy tutaj po SearchName, łatwiejsze niż budować InMemoryQuery
                    if (!string.IsNullOrWhiteSpace(dto.SearchName))
                    {
                        // Substring match on the name without its extension, ignoring case; e.g.
                        // "port" matches "Report".
                        if (!fileDto.Name.Contains(dto.SearchName, StringComparison.OrdinalIgnoreCase))
                            continue;
                    }

                    // Filtr depormentu
                    if (currentDepartment.HasValue &&
                        fileDto.MainDepartmentId is not null &&
                        fileDto.MainDepartmentId != currentDepartment &&
                        allowedIds.Contains(fileDto.Id) == false)
                    {
                        // A file is hidden only when all four conditions hold: a current
                        // department is known, the file has a department, the two differ, and the
                        // file's id was not shared. Files without a department, and callers
                        // without one, see everything.
                        continue;
                    }                    

                    results.Add(fileDto);
                }
            }

            listRequest.ContinuationToken = listResponse.NextContinuationToken;
        }
        while (listResponse.IsTruncated.GetValueOrDefault());

        return results;
    }

    /// <summary>
    /// Stores content and metadata in one PUT, then tries a thumbnail for image MIME types. Writing
    /// to an existing directory and name replaces that object, because an S3 PUT overwrites.
    /// </summary>
    public async Task<FileOperationResultDto> SaveFile(SaveFileDto dto, Guid? id = null)
    {
        if (dto == null)
            throw new ArgumentNullException(nameof(dto));
        if (string.IsNullOrWhiteSpace(dto.Name))
            throw new ArgumentException("File name is required.");
        if (string.IsNullOrWhiteSpace(dto.MimeType))
            throw new ArgumentException("File MIME type is required.");
        if (dto.Content == null)
            throw new ArgumentException("File content is required.");

        // Sprawdzamy istnienie katalogu
        var directoryMetadata = await DirectoryMetaData.FromFile(this, dto.DirectoryPath, true);
        // The caller's path is replaced by the stored directory path; when no metadata comes back,
        // the file goes to the root.
        dto.DirectoryPath = directoryMetadata?.ToDto().DirectoryPath ?? "";

        var sanitizedName = PathSanitizer.SanitizeFilename(dto.Name);
        // Splitting uses the last dot: "Report.final.pdf" gives name "Report.final" and extension
        // ".pdf"; a name without a dot has an empty extension.
        var nameWithoutExtension = Path.GetFileNameWithoutExtension(sanitizedName);
        var extension = Path.GetExtension(sanitizedName);

        // The explicit id argument wins over dto.Id; an empty GUID from either source is replaced
        // by a new one.
        var fileId = id ?? dto.Id;
        if (fileId == Guid.Empty)
            fileId = Guid.NewGuid();

        // One timestamp serves both creation and modification so the two fields match exactly.
        var now = DateTime.UtcNow;

        // Klucz obiektu w S3 (ścieżka katalogu + "/" + nazwa + extension)
        var s3Key = BuildFileS3Key(dto.DirectoryPath, nameWithoutExtension, extension);

        // Przygotowujemy metadane pliku (S3 pozwala max ~2KB metadanych, więc upewnij się, że to mieści się)
        var putRequest = new PutObjectRequest
        {
            BucketName = executionContext.BucketName,
            Key = s3Key,
            InputStream = new MemoryStream(dto.Content),  // contentstream
            ContentType = dto.MimeType
        };

        // Zapisujemy nasze custom metadane w nagłówkach x-amz-meta-*
        FileMetaData.AddMetadataToRequest(
            metadata: putRequest.Metadata,
            dto: new FileMetadataDto
            {
                Id = fileId,
                Name = nameWithoutExtension,
                Extension = extension,
                DirectoryPath = dto.DirectoryPath ?? string.Empty,
                MimeType = dto.MimeType,
                SizeBytes = dto.Content.Length,
                CreatedByUserId = dto.CreatedByUserId,
                CreatedByUserName = dto.CreatedByUserName,
                DateCreated = now,
                DateModified = now,
                MainDepartmentId = dto.MainDepartmentId,
                MissionId = dto.MissionId,
                Completed = 100,
                GeneratingEventsCompleted = true,
                IsFavourite = false,
                FileCategory = Guid.Empty
            });

        // Uploadujemy plik
        await s3Client.PutObjectAsync(putRequest);

        // Generujemy thumbnail, jeżeli obsługujemy tę grafikę
        var thumbnail = ThumbnailResult.NoThumbnail;
        // The prefix test is case-sensitive, so "image/png" qualifies and "Image/png" does not.
        // Generation runs outside the try below, so an exception from the generator surfaces after
        // the file itself is already stored.
        if (dto.MimeType.StartsWith("image"))
            thumbnail = await thumbnailGenerator.GenerateThumbnail(dto.Content, DocumentArchiveConstants.FileThumbnailWidth, DocumentArchiveConstants.FileThumbnailHeight);

        if (thumbnail.HasThumbnail)
        {
            try
            {
                // The thumbnail key keeps the full file name and appends ".thumbnail", e.g.
                // "docs/photo.jpg.thumbnail", which is the suffix the listing filters skip.
                var thumbnailS3Key = BuildFileS3Key(dto.DirectoryPath, nameWithoutExtension + extension, ".thumbnail");
                var thumbnailPutRequest = new PutObjectRequest
                {
                    BucketName = executionContext.BucketName,
                    Key = thumbnailS3Key,
                    InputStream = new MemoryStream(thumbnail.Content),
                    ContentType = thumbnail.MimeType
                };

                await s3Client.PutObjectAsync(thumbnailPutRequest);
            }
            catch
            {
                // Ignorujemy błędy generowania thumbnaila
                // To nie powinno blokować zapisu pliku
            }
        }

        // The result reports the resolved directory, which may differ from the one the caller
        // passed.
        return new FileOperationResultDto
        {
            FileId = fileId,
            Name = nameWithoutExtension,
            Extension = extension,
            ParentDirectoryPath = dto.DirectoryPath
        };
    }

    /// <summary>
    /// Renames by copying to a key built from the new name and the existing extension, then
    /// deleting the old key; the thumbnail is moved the same way on a best-effort basis.
    /// </summary>
    public async Task<FileOperationResultDto> RenameFile(string newName, FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        // Znajdź plik po ID
        var fileMetadata = await FindFileById(fileLocation.FileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();

        // Sanityzacja nowej nazwy
        var sanitizedNewName = PathSanitizer.SanitizeFilename(newName);
        // Any extension in newName is dropped and the old one kept, so renaming "a.pdf" to
        // "b.docx" gives "b.pdf".
        var newNameWithoutExtension = Path.GetFileNameWithoutExtension(sanitizedNewName);

        var oldS3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);
        var newS3Key = BuildFileS3Key(dto.DirectoryPath, newNameWithoutExtension, dto.Extension);

        // Kopiowanie obiektu z nową nazwą
        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = oldS3Key,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = newS3Key,
            MetadataDirective = S3MetadataDirective.REPLACE,
            ContentType = dto.MimeType
        };

        // With REPLACE the request's ContentType is what the copy gets, so the stored MIME type is
        // sent again to keep it.
        FileMetaData.AddMetadataToRequest(copyRequest.Metadata, dto);
        await s3Client.CopyObjectAsync(copyRequest);

        // Usunięcie starego pliku
        await s3Client.DeleteObjectAsync(executionContext.BucketName, oldS3Key);

        // Only AmazonS3Exception is swallowed, which covers a file with no thumbnail object to
        // copy; any other exception still propagates after the main rename has completed.
        try
        {
            var oldThumbnailS3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name + dto.Extension, ".thumbnail");
            var newThumbnailS3Key = BuildFileS3Key(dto.DirectoryPath, newNameWithoutExtension + dto.Extension, ".thumbnail");

            var copyThumbnailRequest = new CopyObjectRequest
            {
                SourceBucket = executionContext.BucketName,
                SourceKey = oldThumbnailS3Key,
                DestinationBucket = executionContext.BucketName,
                DestinationKey = newThumbnailS3Key,
                MetadataDirective = S3MetadataDirective.REPLACE,
                ContentType = dto.MimeType
            };

            FileMetaData.AddMetadataToRequest(copyThumbnailRequest.Metadata, dto);
            await s3Client.CopyObjectAsync(copyThumbnailRequest);
            await s3Client.DeleteObjectAsync(executionContext.BucketName, oldThumbnailS3Key);
        }
        catch (AmazonS3Exception)
        {
            // Ignorujemy błędy generowania thumbnaila
            // To nie powinno blokować zaiminy nazwy pliku
        }

        return new FileOperationResultDto()
        {
            FileId = dto.Id,
            Name = newNameWithoutExtension,
            Extension = dto.Extension,
            ParentDirectoryPath = dto.DirectoryPath
        };    }

    /// <summary>
    /// Removes the file's object, located by scanning the bucket for its id; an unknown id throws.
    /// </summary>
    public async Task DeleteFile(FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        // Znajdź plik po ID - wyszukujemy przez listowanie
        var fileMetadata = await FindFileById(fileLocation.FileId);            
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();

        // Usuwanie pojedynczego obiektu z S3
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        await s3Client.DeleteObjectAsync(executionContext.BucketName, s3Key);
    }

    /// <summary>
    /// Resolves every location first, queues both the file key and its thumbnail key, then deletes
    /// them in batches; unknown ids are skipped instead of failing the call.
    /// </summary>
    public async Task DeleteFiles(params FileLocationDto[] fileLocations)
    {
        if (fileLocations == null)
            throw new ArgumentNullException(nameof(fileLocations));

        // An empty array returns without listing the bucket.
        if (fileLocations.Length == 0)
            return;

        // Zbierz wszystkie klucze do usunięcia
        var keysToDelete = new List<KeyVersion>();

        foreach (var fileLocation in fileLocations)
        {
            var fileMetadata = await FindFileById(fileLocation.FileId);
            if (fileMetadata == null)
                continue; // Pomijamy nieistniejące pliki

            var dto = fileMetadata.ToDto();
            var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);
            keysToDelete.Add(new KeyVersion { Key = s3Key });

            // The thumbnail key is queued even for files that never had one, since S3 does not
            // report deleting a missing key as an error.
            var thumbnailS3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name + dto.Extension, ".thumbnail");
            keysToDelete.Add(new KeyVersion { Key = thumbnailS3Key });
        }

        if (keysToDelete.Count == 0)
            return; // Brak plików do usunięcia

        // S3 API pozwala na usunięcie max 1000 obiektów w jednym zapytaniu
        foreach (var batch in keysToDelete.Chunk(1000))
        {
            // With two keys per file, each 1000-key batch covers up to 500 files.
            var deleteRequest = new DeleteObjectsRequest
            {
                BucketName = executionContext.BucketName,
                Objects = batch.ToList(),
                Quiet = true // Nie zwracaj szczegółów dla udanych usunięć
            };

            await s3Client.DeleteObjectsAsync(deleteRequest);
        }
    }

    /// <summary>
    /// A missing file throws, but a missing thumbnail gives null. Only a 404 from S3 is turned into
    /// null; other S3 errors propagate.
    /// </summary>
    public async Task<FileDownloadDto?> GetFileThumbnailOrNull(FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        var fileMetadata = await FindFileById(fileLocation.FileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();
        var s3Key = BuildFileS3Key(
            dto.DirectoryPath, 
            dto.Name + dto.Extension, 
            ".thumbnail");

        try
        {
            var getObjectRequest = new GetObjectRequest
            {
                BucketName = executionContext.BucketName,
                Key = s3Key
            };

            using var response = await s3Client.GetObjectAsync(getObjectRequest);

            using var memoryStream = new MemoryStream();
            await response.ResponseStream.CopyToAsync(memoryStream);

            // The MIME type is always the JPEG constant and the name ends in ".thumbnail",
            // whatever content type the stored object has.
            return new FileDownloadDto
            {
                Name = dto.Name + ".thumbnail",
                MimeType = Constants.MimeTypeImageJpeg,
                SizeBytes = memoryStream.Length,
                Content = memoryStream.ToArray()
            };
        }
        catch (AmazonS3Exception ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return null;
        }
    }

    /// <summary>
    /// Marks a file as a favourite by copying the object onto its own key with REPLACE and the
    /// updated metadata; DateModified is bumped too.
    /// </summary>
    public async Task AddToFavourites(FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        var fileMetadata = await FindFileById(fileLocation.FileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = s3Key,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = s3Key,
            MetadataDirective = S3MetadataDirective.REPLACE,
            ContentType = dto.MimeType
        };

        dto.IsFavourite = true;
        dto.DateModified = DateTime.UtcNow;
        FileMetaData.AddMetadataToRequest(copyRequest.Metadata, dto);

        await s3Client.CopyObjectAsync(copyRequest);
    }

    /// <summary>
    /// Same in-place metadata rewrite as AddToFavourites; a null department clears the value.
    /// </summary>
    public async Task ChangeFileMainDepartmentId(Guid? newDepartmentId, FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        var fileMetadata = await FindFileById(fileLocation.FileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = s3Key,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = s3Key,
            MetadataDirective = S3MetadataDirective.REPLACE,
            ContentType = dto.MimeType
        };

        dto.MainDepartmentId = newDepartmentId;
        dto.DateModified = DateTime.UtcNow;
        FileMetaData.AddMetadataToRequest(copyRequest.Metadata, dto);

        await s3Client.CopyObjectAsync(copyRequest);
    }

    /// <summary>
    /// Read-only, but it still takes a full bucket scan to locate the file.
    /// </summary>
    public async Task<Guid?> GetFileMainDepartmentId(FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        var fileMetadata = await FindFileById(fileLocation.FileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();
        return dto.MainDepartmentId;
    }

    /// <summary>
    /// Mirror of AddToFavourites with the flag cleared and DateModified bumped.
    /// </summary>
    public async Task RemoveFromFavourites(FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        var fileMetadata = await FindFileById(fileLocation.FileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = s3Key,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = s3Key,
            MetadataDirective = S3MetadataDirective.REPLACE,
            ContentType = dto.MimeType
        };

        dto.IsFavourite = false;
        dto.DateModified = DateTime.UtcNow;
        FileMetaData.AddMetadataToRequest(copyRequest.Metadata, dto);

        await s3Client.CopyObjectAsync(copyRequest);
    }

    /// <summary>
    /// Full bucket scan returning the files flagged as favourite; with showForMap, only the listed
    /// image extensions are kept.
    /// </summary>
    public async Task<IEnumerable<FileMetadataDto>> GetFavouriteFiles(bool showForMap = false)
    {
        var results = new List<FileMetadataDto>();
            
        var listRequest = new ListObjectsV2Request
        {
            BucketName = executionContext.BucketName
        };

        ListObjectsV2Response listResponse;
        do
        {
            listResponse = await s3Client.ListObjectsV2Async(listRequest);

            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    // Pomijamy obiekty będące katalogami lub metadanymi
                    if (s3Object.Key.EndsWith(".metadata") ||
                        s3Object.Key.EndsWith(".thumbnail") ||
                        s3Object.Key.EndsWith("/"))
                        continue;

                    var fileMetadata = await FileMetaData.FromS3Object(this, s3Object);
                    var fileDto = fileMetadata.ToDto();
                    
                    // Sprawdzamy czy plik jest w ulubionych
                    if (!fileDto.IsFavourite)
                        continue;

                    // Jeśli dla mapy to dodatkowo wymagamy rozszerzeń obrazów
                    if (showForMap)
                    {
                        var mapExtensions = new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
                        // The extension is lower-cased before the test, so ".JPG" counts; a file
                        // with an empty extension never passes.
                        if (!mapExtensions.Contains(fileDto.Extension.ToLowerInvariant()))
                            continue;
                    }
                    
                    results.Add(fileDto);
                }
            }

            listRequest.ContinuationToken = listResponse.NextContinuationToken;
        }
        while (listResponse.IsTruncated.GetValueOrDefault());

        return results;
    }

    /// <summary>
    /// Looks up several ids in one bucket scan and stops early once as many matches as distinct ids
    /// were found; repeated input ids count once. Results come in bucket listing order, not input
    /// order.
    /// </summary>
    public async Task<IEnumerable<FileMetadataDto>> GetFilesMetadata(IEnumerable<Guid> ids)
    {
        if (ids == null)
            throw new ArgumentNullException(nameof(ids));

        var fileIds = ids.ToHashSet();
        var results = new List<FileMetadataDto>();

        var listRequest = new ListObjectsV2Request
        {
            BucketName = executionContext.BucketName
        };

        ListObjectsV2Response listResponse;
        do
        {
            listResponse = await s3Client.ListObjectsV2Async(listRequest);

            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    // Pomijamy obiekty będące katalogami lub metadanymi
                    if (s3Object.Key.EndsWith(".metadata") ||
                        s3Object.Key.EndsWith(".thumbnail") ||
                        s3Object.Key.EndsWith("/"))
                        continue;

                    var fileMetadata = await FileMetaData.FromS3Object(this, s3Object);
                    var fileDto = fileMetadata.ToDto();
                    // With an empty id set nothing matches, so the loop pages through the whole
                    // bucket and returns an empty list.
                    if (fileIds.Contains(fileDto.Id))
                    {
                        results.Add(fileDto);

                        // Jeśli znaleźliśmy wszystkie szukane pliki to wychodzimy
                        if (results.Count == fileIds.Count)
                            return results;
                    }
                }
            }

            listRequest.ContinuationToken = listResponse.NextContinuationToken;
        }
        while (listResponse.IsTruncated.GetValueOrDefault());

        return results;
    }

    /// <summary>
    /// A file is a mission file when its metadata has a MissionId. Otherwise the same
    /// case-insensitive missions path test as IsMissionDirectory is applied to its directory, after
    /// backslashes are turned into slashes.
    /// </summary>
    public async Task<bool> IsMissionFile(FileLocationDto fileLocation)
    {
        if (fileLocation == null)
            throw new ArgumentNullException(nameof(fileLocation));

        var fileMetadata = await FindFileById(fileLocation.FileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileLocation.FileId);

        var dto = fileMetadata.ToDto();

        // Sprawdzamy czy plik ma przypisane MissionId
        if (dto.MissionId.HasValue)
            return true;

        // Alternatywnie: sprawdzamy ścieżkę katalogu
        var normalizedPath = dto.DirectoryPath.Replace("\\", "/");
        
        // Sprawdzamy czy zawiera segment /missions/ lub czy sama ścieżka zaczyna się od missions/
        return normalizedPath.Contains("/missions/", StringComparison.OrdinalIgnoreCase) ||
               normalizedPath.StartsWith("missions/", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Writes an empty placeholder object that carries only the file's metadata, so the file can be
    /// found by id before its bytes exist; CreateFileContent later fills it.
    /// </summary>
    public async Task CreateFileMetaDate(FileMetadataDto fileMetadata)
    {
        if (fileMetadata == null)
            throw new ArgumentNullException(nameof(fileMetadata));

        if (fileMetadata.MissionId.HasValue && string.IsNullOrEmpty(fileMetadata.DirectoryPath))
        {
            // A mission file without a directory defaults to "<site code>/missions/<mission id>",
            // the layout ListMissionDirectory reads, without the trailing slash.
            fileMetadata.DirectoryPath = $"{executionContext.SiteCode}/missions/{fileMetadata.MissionId.Value}";
        }

        if (!string.IsNullOrEmpty(fileMetadata.DirectoryPath))
        {
            var directoryMetadata = await DirectoryMetaData.FromFile(this, fileMetadata.DirectoryPath, false);
            if (directoryMetadata == null)
            {
                // Missing directories are created on demand only for mission files; for any other
                // file a missing directory throws.
                if (fileMetadata.MissionId.HasValue)
                {
                    directoryMetadata = await DirectoryMetaData.FromFile(this, fileMetadata.DirectoryPath, true);
                }
                else
                {
                    throw new DocumentArchiveDirectoryNotFoundException(fileMetadata.DirectoryPath);
                }
            }
        }

        // A null or empty DirectoryPath puts the placeholder at the bucket root.
        var s3Key = BuildFileS3Key(fileMetadata.DirectoryPath, fileMetadata.Name, fileMetadata.Extension);

        // Tworzymy pusty plik bez zawartości, tylko z metadanymi
        var putRequest = new PutObjectRequest
        {
            BucketName = executionContext.BucketName,
            Key = s3Key,
            InputStream = new MemoryStream(),  // Pusta zawartość
            ContentType = fileMetadata.MimeType
        };

        FileMetaData.AddMetadataToRequest(putRequest.Metadata, fileMetadata);
        await s3Client.PutObjectAsync(putRequest);
    }

    /// <summary>
    /// Replaces a file's content while reusing its existing metadata with a new size and
    /// modification time, so the id and other attributes carry over. A thumbnail is then tried as
    /// in SaveFile.
    /// </summary>
    public async Task CreateFileContent(Guid fileId, byte[] content)
    {
        if (content == null)
            throw new ArgumentNullException(nameof(content));

        // Znajdź plik po ID
        var fileMetadata = await FindFileById(fileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileId);

        var dto = fileMetadata.ToDto();
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = s3Key,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = s3Key,
            MetadataDirective = S3MetadataDirective.REPLACE,
            ContentType = dto.MimeType
        };

        // SizeBytes follows the new content, e.g. a 2048-byte array records 2048.
        dto.SizeBytes = content.Length;
        dto.DateModified = DateTime.UtcNow;
        FileMetaData.AddMetadataToRequest(copyRequest.Metadata, dto);
        
        // Usuwamy istniejący obiekt pustego pliku
        await s3Client.DeleteObjectAsync(executionContext.BucketName, s3Key);

        // Tworzymy nowy obiekt z rzeczywistą zawartością i metadanymi
        var putRequest = new PutObjectRequest
        {
            BucketName = executionContext.BucketName,
            Key = s3Key,
            InputStream = new MemoryStream(content),
            ContentType = dto.MimeType
        };

        // The updated metadata goes on the new PUT, because a fresh object starts without custom
        // headers.
        FileMetaData.AddMetadataToRequest(putRequest.Metadata, dto);
        await s3Client.PutObjectAsync(putRequest);

        // Generujemy thumbnail, jeżeli obsługujemy tę grafikę
        var thumbnail = ThumbnailResult.NoThumbnail;
        // As in SaveFile, only the thumbnail upload is guarded; an exception from generation
        // propagates after the content is stored.
        if (dto.MimeType.StartsWith("image"))
            thumbnail = await thumbnailGenerator.GenerateThumbnail(content, DocumentArchiveConstants.FileThumbnailWidth, DocumentArchiveConstants.FileThumbnailHeight);
            
        if (thumbnail.HasThumbnail)
        {
            try
            {
                var thumbnailS3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name + dto.Extension, ".thumbnail");
                var thumbnailPutRequest = new PutObjectRequest
                {
                    BucketName = executionContext.BucketName,
                    Key = thumbnailS3Key,
                    InputStream = new MemoryStream(thumbnail.Content),
                    ContentType = thumbnail.MimeType
                };

                await s3Client.PutObjectAsync(thumbnailPutRequest);
            }
            catch
            {
                // Ignorujemy błędy generowania thumbnaila
                // To nie powinno blokować zaciągania pliku
            }
        }

    }

    /// <summary>
    /// Stores the percentage as given; nothing here limits it to the range 0 to 100.
    /// </summary>
    public async Task ChangeFileCompletionPercentage(Guid fileId, int percentage)
    {
        var fileMetadata = await FindFileById(fileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileId);

        var dto = fileMetadata.ToDto();
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = s3Key,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = s3Key,
            MetadataDirective = S3MetadataDirective.REPLACE,
            ContentType = dto.MimeType
        };

        dto.Completed = percentage;
        dto.DateModified = DateTime.UtcNow;
        FileMetaData.AddMetadataToRequest(copyRequest.Metadata, dto);

        await s3Client.CopyObjectAsync(copyRequest);
    }

    /// <summary>
    /// Same in-place rewrite, changing only the generating-events flag and DateModified.
    /// </summary>
    public async Task SetFileGeneratingEventState(Guid fileId, bool completed)
    {
        var fileMetadata = await FindFileById(fileId);
        if (fileMetadata == null)
            throw new DocumentArchiveFileNotFoundException(fileId);

        var dto = fileMetadata.ToDto();
        var s3Key = BuildFileS3Key(dto.DirectoryPath, dto.Name, dto.Extension);

        var copyRequest = new CopyObjectRequest
        {
            SourceBucket = executionContext.BucketName,
            SourceKey = s3Key,
            DestinationBucket = executionContext.BucketName,
            DestinationKey = s3Key,
            MetadataDirective = S3MetadataDirective.REPLACE,
            ContentType = dto.MimeType
        };

        dto.GeneratingEventsCompleted = completed;
        dto.DateModified = DateTime.UtcNow;
        FileMetaData.AddMetadataToRequest(copyRequest.Metadata, dto);

        await s3Client.CopyObjectAsync(copyRequest);
    }

    // Metody pomocnicze

    private string BuildFileS3Key(string directoryPath, string name, string extension)
    {
        // Normalises separators and trims slashes, then joins: "docs\\sub\\", "report", ".pdf"
        // gives "docs/sub/report.pdf", and an empty path gives "report.pdf". For thumbnails,
        // callers pass name plus extension as the name and ".thumbnail" as the extension.
        var normalizedPath = string.IsNullOrEmpty(directoryPath) ? string.Empty : directoryPath.Replace("\\", "/").Trim('/') + "/";
        return normalizedPath + name + extension;
    }

    /// <summary>
    /// Linear search: pages through the whole bucket, parses every file object's metadata and
    /// returns the first one whose id matches, or null. Any parse failure propagates, and every
    /// id-based operation pays this cost in proportion to bucket size.
    /// </summary>
    private async Task<FileMetaData?> FindFileById(Guid fileId)
    {
        var listRequest = new ListObjectsV2Request
        {
            BucketName = executionContext.BucketName
        };

        ListObjectsV2Response listResponse;
        do
        {
            listResponse = await s3Client.ListObjectsV2Async(listRequest);

            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    // Pomijamy obiekty będące katalogami lub metadanymi
                    if (s3Object.Key.EndsWith(".metadata") ||
                        s3Object.Key.EndsWith(".thumbnail") ||
                        s3Object.Key.EndsWith("/"))
                        continue;

                    var fileMetadata = await FileMetaData.FromS3Object(this, s3Object);
                    var fileDto = fileMetadata.ToDto();
                    
                    // The first match wins; if two objects carried the same id, the one listed
                    // first is returned.
                    if (fileDto.Id == fileId)
                        return fileMetadata;
                }
            }

            listRequest.ContinuationToken = listResponse.NextContinuationToken;
        }
        while (listResponse.IsTruncated.GetValueOrDefault());

        return null;
    }

    /// <summary>
    /// Streams each object under the prefix into its own ZIP entry; without recursion, a "/"
    /// delimiter limits the listing to direct children.
    /// </summary>
    private async Task AddDirectoryToZip(ZipArchive archive, string directoryPath, string baseDirectory, bool recursive = true)
    {
        // An empty path lists from the bucket root.
        var normalizedPath = string.IsNullOrEmpty(directoryPath) ? string.Empty : directoryPath.Replace("\\", "/").Trim('/') + "/";

        // Lista obiektów w S3 z prefiksem
        var listRequest = new ListObjectsV2Request
        {
            BucketName = executionContext.BucketName,
            Prefix = normalizedPath
        };

        // Jeśli nie jest rekursywne, używamy delimiter aby pobrać tylko pliki w bieżącym katalogu
        if (!recursive)
            listRequest.Delimiter = "/";

        ListObjectsV2Response listResponse;
        do
        {
            listResponse = await s3Client.ListObjectsV2Async(listRequest);

            if (listResponse.S3Objects != null)
            {
                foreach (var s3Object in listResponse.S3Objects)
                {
                    // Pomijamy obiekty metadanych katalogu i thumbnaila
                    if (s3Object.Key.EndsWith(".metadata") ||
                        s3Object.Key.EndsWith(".thumbnail") ||
                        s3Object.Key.EndsWith("/"))
                        continue;

                    // Wyliczamy relatywną ścieżkę w ZIP
                    var normalizedBase = string.IsNullOrEmpty(baseDirectory) ? string.Empty : baseDirectory.Replace("\\", "/").Trim('/') + "/";
                    var relativePath = s3Object.Key;

                    // Keys that do not start with the base keep their full key as the entry name.
                    if (!string.IsNullOrEmpty(normalizedBase) && relativePath.StartsWith(normalizedBase))
                        relativePath = relativePath.Substring(normalizedBase.Length);

                    // Pobranie obiektu S3 i zapis do zip
                    using (var response = await s3Client.GetObjectAsync(executionContext.BucketName, s3Object.Key))
                    {
                        // Objects are written one at a time, and each response is disposed before
                        // the next request is made.
                        var zipEntry = archive.CreateEntry(relativePath, CompressionLevel.Fastest);
                        using (var zipStream = zipEntry.Open())
                        {
                            await response.ResponseStream.CopyToAsync(zipStream);
                        }
                    }
                }
            }

            listRequest.ContinuationToken = listResponse.NextContinuationToken;
        }
        while (listResponse.IsTruncated.GetValueOrDefault());
    }
}
