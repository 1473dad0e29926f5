/*
 * Wraps a FileMetadataDto and moves it to and from S3 user metadata. FromS3Object takes a listed
 * object and fetches its headers through the provider's client. It derives the name, extension and
 * directory path from the key and the size from the listing, then fills the other fields from the
 * headers. AddMetadataToRequest writes the same twelve header fields into a collection for an
 * upload, and ToDto returns the wrapped DTO.
 */
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.S3Storage.Services;
using Amazon.S3.Model;

namespace DocumentArchive.Providers.S3Storage.Models;

public class FileMetaData
{
    private const string MetaPrefix = "X-Amz-Meta-";
    private const string MainDepartmentIdKey = MetaPrefix + "main-department-id";
    private const string MissionIdKey = MetaPrefix + "mission-id";
    private const string CompletedKey = MetaPrefix + "completed";
    private const string GeneratingEventsCompletedKey = MetaPrefix + "generating-events-completed";
    private const string CreatedByUserIdKey = MetaPrefix + "created-by-user-id";
    private const string CreatedByUserNameKey = MetaPrefix + "created-by-user-name";
    private const string DateCreatedKey = MetaPrefix + "date-created";
    private const string DateModifiedKey = MetaPrefix + "date-modified";
    private const string FileCategoryKey = MetaPrefix + "file-category";
    private const string IsFavouriteKey = MetaPrefix + "is-favourite";
    private const string MimeTypeKey = MetaPrefix + "mime-type";
    private const string IdKey = MetaPrefix + "id";

    private FileMetadataDto dto = new FileMetadataDto();

    public FileMetaData(FileMetadataDto dto)
    {
        this.dto = dto;
    }

    internal static async Task<FileMetaData> FromS3Object(S3DocumentStorageProvider p, S3Object s3Object)
    {
        // Get metadata associated with the S3 object
        var s3Metadata = await p.S3Client.GetObjectMetadataAsync(
            new GetObjectMetadataRequest { BucketName = p.Ctxt.BucketName, Key = s3Object.Key });

        // Normalize key to use forward slashes
        var normalizedKey = s3Object.Key.Replace("\\", "/");

        // Extract file extension (include the dot)
        var lastDotIndex = normalizedKey.LastIndexOf('.');
        // Worked cases: in "docs/v1.2/report" the last dot (index 7) comes before the last slash
        // (index 9), so the extension is empty. "docs/report.pdf" gives ".pdf". A key with no
        // slash keeps any dot it has.
        if (lastDotIndex < normalizedKey.LastIndexOf('/'))
            lastDotIndex = -1;
        // The extension includes the dot. Only a dot after the last slash counts, so a dot in
        // a directory name is ignored.
        var extension = lastDotIndex >= 0 ? normalizedKey.Substring(lastDotIndex) : string.Empty;

        // Extract file name (without path and extension)
        var lastSlashIndex = normalizedKey.LastIndexOf('/');
        var fileNameWithExtension = lastSlashIndex >= 0 ? normalizedKey.Substring(lastSlashIndex + 1) : normalizedKey;
        // The name drops the extension's length from the end, so "report.pdf" gives "report". A
        // leading-dot name such as "docs/.thumbnail" gets an empty name and the extension
        // ".thumbnail".
        var name = lastDotIndex >= 0 ? fileNameWithExtension.Substring(0, fileNameWithExtension.Length - extension.Length) : fileNameWithExtension;

        // Extract directory path from key
        var directoryPath = lastSlashIndex > 0 ? normalizedKey.Substring(0, lastSlashIndex) : string.Empty;

        // Create the DTO with basic file info
        var dto = new FileMetadataDto
        {
            Extension = extension,
            Name = name,
            DirectoryPath = directoryPath,
            
            SizeBytes = s3Object.Size ?? 0
        };

        // Parse metadata from S3 object.
        foreach (var metadataKey in s3Metadata.Metadata.Keys)
        {
            var value = s3Metadata.Metadata[metadataKey];

            // The part of the key after the prefix is lower-cased, so "x-amz-meta-Mime-Type" still
            // matches MimeTypeKey. Keys without the prefix are compared as they are and match no
            // case. The try sits inside the loop, so a bad value, such as a non-Guid id, skips
            // only that field and the loop moves on to the next header.
            try
            {
                // Matching ignores the casing of the returned key.
                switch (metadataKey.StartsWith(MetaPrefix, StringComparison.OrdinalIgnoreCase)
                    ? MetaPrefix + metadataKey.Substring(MetaPrefix.Length).ToLowerInvariant()
                    : metadataKey)
                {
                    case IdKey:
                        dto.Id = Guid.Parse(value);
                        break;

                    case CompletedKey:
                        dto.Completed = int.Parse(value);
                        break;

                    case GeneratingEventsCompletedKey:
                        dto.GeneratingEventsCompleted = bool.Parse(value);
                        break;

                    case CreatedByUserIdKey:
                        dto.CreatedByUserId = Guid.Parse(value);
                        break;

                    case CreatedByUserNameKey:
                        dto.CreatedByUserName = value;
                        break;

                    case DateCreatedKey:
                        dto.DateCreated = DateTime.Parse(value);
                        break;

                    case DateModifiedKey:
                        dto.DateModified = DateTime.Parse(value);
                        break;

                    case FileCategoryKey:
                        dto.FileCategory = Guid.Parse(value);
                        break;

                    case IsFavouriteKey:
                        dto.IsFavourite = bool.Parse(value);
                        break;

                    case MimeTypeKey:
                        dto.MimeType = value;
                        break;

                    case MainDepartmentIdKey:
                        dto.MainDepartmentId = Guid.Parse(value);
                        break;

                    case MissionIdKey:
                        dto.MissionId = Guid.Parse(value);
                        break;
                }
            }
            catch
            {
                // Ignore parsing errors for individual metadata fields
            }
        }

        return new FileMetaData(dto);
    }

    public FileMetadataDto ToDto()
    {
        return dto;
    }

    /// <summary>
    /// Sets every one of the twelve keys, replacing existing values. The name and MIME type fall
    /// back to empty strings, while an absent department or mission id is passed on as null.
    /// </summary>
    public static void AddMetadataToRequest(MetadataCollection metadata, FileMetadataDto dto)
    {
        // Guid-valued fields are written with ToString and read back with Guid.Parse in
        // FromS3Object. A value that does not parse there is dropped rather than failing the read.
        metadata[IdKey] = dto.Id.ToString();
        // Completed and the two flags come back through int.Parse and bool.Parse, which accept the
        // digit and True/False strings written here.
        metadata[CompletedKey] = dto.Completed.ToString();
        metadata[GeneratingEventsCompletedKey] = dto.GeneratingEventsCompleted.ToString();
        metadata[CreatedByUserIdKey] = dto.CreatedByUserId.ToString();
        metadata[CreatedByUserNameKey] = dto.CreatedByUserName ?? string.Empty;
        // Format date using ISO 8601 / round-trip format
        metadata[DateCreatedKey] = dto.DateCreated.ToString("O");
        // Both dates use the round-trip "O" format that FromS3Object reads back with
        // DateTime.Parse.
        metadata[DateModifiedKey] = dto.DateModified.ToString("O");
        metadata[FileCategoryKey] = dto.FileCategory.ToString();
        metadata[IsFavouriteKey] = dto.IsFavourite.ToString();
        metadata[MimeTypeKey] = dto.MimeType ?? string.Empty;
        metadata[MainDepartmentIdKey] = dto.MainDepartmentId.HasValue ? dto.MainDepartmentId.Value.ToString() : null;
        metadata[MissionIdKey] = dto.MissionId.HasValue ? dto.MissionId.Value.ToString() : null;
    }
}
