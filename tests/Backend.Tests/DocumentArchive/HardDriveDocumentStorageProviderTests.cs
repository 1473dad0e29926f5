using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Providers.HardDrive;
using DocumentArchive.Providers.HardDrive.Services;

namespace Backend.Tests.DocumentArchive;

/// <summary>
/// Runs the hard drive provider on a temporary folder.
/// </summary>
public sealed class HardDriveDocumentStorageProviderTests : DocumentStorageProviderTests
{
    private readonly string storagePath;

    public HardDriveDocumentStorageProviderTests()
        : this(Path.Combine(Path.GetTempPath(), "archive-tests-" + Guid.NewGuid().ToString("N")))
    {
    }

    private HardDriveDocumentStorageProviderTests(string storagePath)
        : base(new HardDriveStoragePolicy(storagePath)) => this.storagePath = storagePath;

    public override void Dispose()
    {
        base.Dispose();
        Directory.Delete(storagePath, true);
    }

    [Fact]
    public async Task Deleting_the_only_subfolder_of_an_empty_folder_removes_that_folder_too_as_reported()
    {
        var archive = await NewArchive();
        var folder = await archive.CreateDirectory(null, "Plans", false, null, false, null);
        var subfolder = await archive.CreateDirectory(folder.DirectoryPath, "Drafts", false, null, false, null);

        var deleted = await archive.DeleteDirectories(subfolder.DirectoryPath);

        Assert.Equal([Guid.Parse(subfolder.DirectoryPath), Guid.Parse(folder.DirectoryPath)], deleted);
        Assert.Empty((await (await NewArchive()).ListRootDirectory(false)).Directories);
    }

    [Fact]
    public async Task Deleting_a_subfolder_keeps_its_parent_while_a_sibling_subfolder_holds_a_file()
    {
        var archive = await NewArchive();
        var folder = await archive.CreateDirectory(null, "Plans", false, null, false, null);
        var drafts = await archive.CreateDirectory(folder.DirectoryPath, "Drafts", false, null, false, null);
        var final = await archive.CreateDirectory(folder.DirectoryPath, "Final", false, null, false, null);
        await archive.SaveFile(TextFile("a.txt", "A", final.DirectoryPath));

        var deleted = await archive.DeleteDirectories(drafts.DirectoryPath);

        Assert.Equal([Guid.Parse(drafts.DirectoryPath)], deleted);
        var listing = await (await NewArchive()).ListDirectory(folder.DirectoryPath, false);
        Assert.Equal("Final", Assert.Single(listing.Directories).DirectoryName);
    }

    [Fact]
    public async Task Metadata_file_that_fails_to_load_is_kept_when_the_scope_ends()
    {
        var siteDirectory = Directory.CreateDirectory(Path.Combine(storagePath, Guid.NewGuid().ToString())).FullName;
        var metadataPath = Path.Combine(siteDirectory, "metadata.json");
        await File.WriteAllTextAsync(metadataPath, "{\"files\": {");
        var fileService = new FileService();

        await Assert.ThrowsAsync<DocumentArchiveException>(() => fileService.Initialize(siteDirectory));
        fileService.Dispose();

        Assert.Equal("{\"files\": {", await File.ReadAllTextAsync(metadataPath));
    }
}
