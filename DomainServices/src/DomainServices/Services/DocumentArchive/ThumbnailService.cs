/*
 * Returns a file's thumbnail from a distributed cache when present. Otherwise it fetches the
 * thumbnail from the archive for the file's category and then caches it. Cache entries hold the
 * JSON of the result contract keyed by file id, with a sliding expiry read from configuration on
 * each miss. A missing thumbnail is cached too, as serialized null, so later hits deserialize it
 * back to null without asking the archive again.
 */
using DocumentArchive.Abstractions;
using Common.Enums.EntityEnums;
using DomainModel.Security;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;
using System.Text.Json;
using DocumentArchive.Abstractions.Dtos;

namespace DomainServices.Services.DocumentArchive;

internal class ThumbnailService : IThumbnailService
{
    protected readonly IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive;
    protected readonly ISecurityContextProvider securityContextProvider;
    protected readonly IUserService userService;
    private readonly IDistributedCache cache;
    private readonly IConfiguration configuration;

    public ThumbnailService(
        IFileCategoryDocumentArchiveFactory fileCategoryDocumentArchive,
        ISecurityContextProvider securityContextProvider,
        IUserService userService,
        IDistributedCache cache,
        IConfiguration configuration)
    {
        this.fileCategoryDocumentArchive = fileCategoryDocumentArchive;
        this.securityContextProvider = securityContextProvider;
        this.userService = userService;
        this.cache = cache;
        this.configuration = configuration;
    }

    public async Task<DownloadResultContract> DownloadFileThumbnail(FileLocationWithCategoryContract contract)
    {
        ArgumentNullException.ThrowIfNull(contract, nameof(contract));
        // Keyed by file id alone, so the same id requested under another category or directory
        // path hits the same entry.
        var cacheKey = $"FileThumbnail_{contract.FileId}";

        var cachedThumbnail = await cache.GetAsync(cacheKey);
        if (cachedThumbnail != null)
        {
            // A cached null serializes to the JSON literal null, which deserializes back to null
            // here despite the null-forgiving operator.
            return JsonSerializer.Deserialize<DownloadResultContract>(cachedThumbnail)!;
        }

        var documentArchive = await fileCategoryDocumentArchive.Create(contract.FileCategory);
        // FileId must have a value; a null id throws InvalidOperationException here, after the
        // cache lookup has already run.
        var fileLocation = new FileLocationDto(contract.FileId!.Value, contract.ParentDirectoryPath);
        var data = await documentArchive.GetFileThumbnailOrNull(fileLocation);

        DownloadResultContract? result = null;

        if (data != null)
            result = new DownloadResultContract()
            {
                Content = data!.Content,
                MimeType = data.MimeType,
                Name = data.Name,
                SizeBytes = data.SizeBytes,
            };

        // Serializes even when result is null, so the absence of a thumbnail is remembered for the
        // expiry period.
        var serializedData = JsonSerializer.SerializeToUtf8Bytes(result);
        // A missing setting yields 0, and the options setter rejects a zero or negative span, so
        // it must be positive. For example, 300 keeps an entry alive as long as it is read at
        // least every five minutes.
        var fileThumbnailCacheExpration = configuration.GetValue<int>("DocumentArchive:FileThumbnailCacheSlidingExpirationInSeconds");

        await cache.SetAsync(cacheKey, serializedData, new DistributedCacheEntryOptions
        {
            SlidingExpiration = TimeSpan.FromSeconds(fileThumbnailCacheExpration)
        });

        // Null when the archive had no thumbnail; the null-forgiving operator only silences the
        // nullable warning.
        return result!;
    }
}
