using Amazon.S3.Model;
using DocumentArchive.Providers.S3Storage.Models;
using DocumentArchive.Providers.S3Storage.Utilities;

namespace Backend.Tests.DocumentArchive;

/// <summary>
/// The S3 provider's object keys, built as its directory jobs build them, without an S3 server.
/// </summary>
public class S3ObjectKeyTests
{
    [Fact]
    public void Folder_marker_key_reads_back_as_its_path_name_parent_and_listing_prefix()
    {
        // CreateDirectory: the new folder's path under its parent, its marker object and metadata.
        var created = new DirectoryMetaData { Id = Guid.NewGuid(), UseOnMap = true };
        var key = created.GetS3Key(S3PathUtility.CombinePath("\\Plans\\", "Drafts"));
        var request = new PutObjectRequest { Key = key };
        created.CopyMetadata(request.Metadata);

        var read = DirectoryMetaData.FromMetadataCollection(key, request.Metadata);
        var dto = read.ToDto();

        Assert.Equal("Plans/Drafts/.metadata", key);
        Assert.Equal((created.Id, true), (read.Id, read.UseOnMap));
        Assert.Equal(("Plans/Drafts", "Drafts", "Plans"), (dto.DirectoryPath, dto.DirectoryName, dto.ParentDirectoryPath));
        Assert.Equal("Plans/Drafts/", read.GetS3PathPrefix());
    }

    [Fact]
    public void Root_folder_marker_lists_the_whole_bucket()
    {
        var key = new DirectoryMetaData().GetS3Key(null);

        var root = DirectoryMetaData.FromMetadataCollection(key, new MetadataCollection());

        Assert.Equal(DirectoryMetaData.MetadataFileName, key);
        Assert.Equal(string.Empty, root.GetS3PathPrefix());
        Assert.Equal((string.Empty, string.Empty), (root.ToDto().DirectoryPath, root.ToDto().DirectoryName));
    }

    [Fact]
    public void Renamed_folder_prefix_keeps_its_parent()
    {
        // RenameDirectory: objects move from the old prefix to the new one at the same level.
        var oldPath = S3PathUtility.NormalizePath("\\Plans\\Drafts\\");
        var newPath = S3PathUtility.CombinePath(S3PathUtility.GetParentPath(oldPath), "Final");

        Assert.Equal("Plans/Drafts/", S3PathUtility.NormalizePrefix(oldPath));
        Assert.Equal("Plans/Final/", S3PathUtility.NormalizePrefix(newPath));
    }
}
