/*
 * Keeps a directory's id, map flag and main department id as user metadata headers on a
 * ".metadata" object under the directory's key prefix. FromFile fetches those headers through the
 * provider's S3 client and bucket, and can create the object on request. FromMetadataCollection
 * parses the headers and records the object key in MetaFileKey, while CopyMetadata writes the
 * fields back into a collection. ToDto, GetS3PathPrefix and GetS3Key derive their paths from
 * MetaFileKey, so they depend on it having been set.
 */
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.S3Storage.Services;
using Amazon.S3;
using Amazon.S3.Model;

namespace DocumentArchive.Providers.S3Storage.Models;

public class DirectoryMetaData
{
    private const string MetaPrefix = "X-Amz-Meta-";
    private const string IdKey = MetaPrefix + "directory-id";
    private const string UseOnMapKey = MetaPrefix + "use-on-map";
    private const string MainDepartmentIdKey = MetaPrefix + "main-department-id";

    // Exact metadata file name the provider uses when creating metadata objects (no leading slash)
    public const string MetadataFileName = ".metadata";
    public const string ThumbnailFileName = ".thumbnail";

    /// <summary>
    /// Backslashes become slashes and trailing slashes are dropped before the file name is
    /// appended. So "a\b/" gives "a/b/.metadata", and a null or empty path gives ".metadata" at the
    /// bucket root.
    /// </summary>
    private static string DirectoryMetaDataFile(string path)
    {
        if (path == "00000000-0000-0000-0000-000000000000") return "";
        string p = string.IsNullOrEmpty(path) ? string.Empty : path.Replace("\\", "/").TrimEnd('/');
        return string.IsNullOrEmpty(p) ? MetadataFileName : p + "/" + MetadataFileName;
    }

    public Guid? Id { get; set; } = null;
    public bool UseOnMap { get; set; } = false;
    public Guid? MainDepartmentId { get; set; } = null;

    public static DirectoryMetaData FromMetadataCollection(string metafile, MetadataCollection collection)
    {
        DirectoryMetaData SetDirectoryMetaData = new DirectoryMetaData();
        SetDirectoryMetaData.MetaFileKey = metafile;

        // Unrecognised keys are skipped, and a value that fails to parse leaves that property at
        // its default. An empty collection therefore still yields an instance with null ids and
        // UseOnMap false.
        foreach (string key in collection.Keys)
        {
            if (key.Equals(IdKey, StringComparison.OrdinalIgnoreCase))
            {
                if (Guid.TryParse(collection[key], out Guid parsedId))
                {
                    SetDirectoryMetaData.Id = parsedId;
                }
            }
            else if (key.Equals(UseOnMapKey, StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(collection[key], out bool useOnMap))
                {
                    SetDirectoryMetaData.UseOnMap = useOnMap;
                }
            }
            else if (key.Equals(MainDepartmentIdKey, StringComparison.OrdinalIgnoreCase))
            {
                if (Guid.TryParse(collection[key], out Guid deptId))
                {
                   SetDirectoryMetaData.MainDepartmentId = deptId;
                }
            }
        }

        return SetDirectoryMetaData;
    }

    // The key (path) to the .metadata file in S3 containing this metadata
    public string MetaFileKey { get; set; }

    /// <summary>
    /// Sets all three keys through the indexer, replacing any earlier values. A missing Id or
    /// department is passed on as null.
    /// </summary>
    public void CopyMetadata(MetadataCollection collection)
    {
        // Only copy X-Amz-Meta- prefixed metadata keys.
        collection[IdKey] = Id?.ToString();
        collection[UseOnMapKey] = UseOnMap.ToString();
        collection[MainDepartmentIdKey] = MainDepartmentId?.ToString();
    }

    /// <summary>
    /// Only a missing metadata object, or the empty key of the all-zero Guid path, is treated as
    /// absent; other lookup failures propagate. With createIfNotExists it writes a fresh metadata
    /// object with a new random id; otherwise it returns null.
    /// </summary>
    internal static async Task<DirectoryMetaData?> FromFile(S3DocumentStorageProvider p, string directoryPath, bool createIfNotExists = false)
    {
        var metafile = DirectoryMetaDataFile(directoryPath);

        try
        {
            var getObjectMetadataResponse = await p.S3Client.GetObjectMetadataAsync(p.Ctxt.BucketName, metafile);

            return FromMetadataCollection(metafile, getObjectMetadataResponse.Metadata);
        }
        catch (Exception ex) when (ex is ArgumentException || ex is AmazonS3Exception { StatusCode: System.Net.HttpStatusCode.NotFound })
        {
            if (createIfNotExists)
            {
                // The object is written with headers only and no body. The returned instance is
                // parsed from the request's own collection, so no second fetch is made.
                var putReq = new PutObjectRequest { BucketName = p.Ctxt.BucketName, Key = metafile };
                putReq.Metadata.Add(IdKey, Guid.NewGuid().ToString());
                putReq.Metadata.Add(UseOnMapKey, false.ToString());
                putReq.Metadata.Add(MainDepartmentIdKey, null);

                await p.S3Client.PutObjectAsync(putReq);
                return FromMetadataCollection(metafile, putReq.Metadata);
            }
            else return null;
        }
    }

    public DirectoryMetadataDto ToDto()
    {
        // Cuts the suffix off by length: "a/b/.metadata" gives "a/b/", which the next step trims
        // to "a/b". The root key ".metadata" gives an empty path, and with it an empty name and
        // parent.
        var directoryPath = MetaFileKey?.Substring(0, MetaFileKey.Length - MetadataFileName.Length);
        if (!string.IsNullOrEmpty(directoryPath)) {
            directoryPath = directoryPath.Replace("\\", "/").TrimEnd('/');
        }
        // Determine the directory name and parent path
        string directoryName = string.Empty;
        if (!string.IsNullOrEmpty(directoryPath))
        {
            int lastSlashIndex = directoryPath.LastIndexOf('/');
            directoryName = lastSlashIndex >= 0 ? directoryPath.Substring(lastSlashIndex + 1) : directoryPath;
        }

       string parentPath = string.Empty;
        if (!string.IsNullOrEmpty(directoryPath))
        {
            int lastSlashIndex = directoryPath.LastIndexOf('/');
            // Only a slash past index 0 sets a parent: "a/b" gives "a", while a single-segment
            // path keeps an empty parent.
            if (lastSlashIndex > 0) parentPath = directoryPath.Substring(0, lastSlashIndex);
        }

        return new DirectoryMetadataDto
        {
            DirectoryName = directoryName,
            DirectoryPath = directoryPath ?? string.Empty,
            UseOnMap = this.UseOnMap,
            MainDepartmentId = this.MainDepartmentId,
            ParentDirectoryPath = parentPath
        };
    }

    /// <summary>
    /// Unlike ToDto, this keeps the trailing slash, so "a/b/.metadata" gives the prefix "a/b/".
    /// </summary>
    public string GetS3PathPrefix()
    {
        if (string.IsNullOrEmpty(MetaFileKey)) return string.Empty;

        var path = MetaFileKey.Substring(0, MetaFileKey.Length - MetadataFileName.Length);
        return path.Replace("\\", "/");
    }

    /// <summary>
    /// A stored MetaFileKey wins, and the path argument is then ignored; a key is derived from the
    /// path only when none is stored.
    /// </summary>
    public string GetS3Key(string path)
    {
        if (MetaFileKey == null)
        {
            return DirectoryMetaDataFile(path);
        }
        else return MetaFileKey;
    }
}
