using System.IO.Compression;
using System.Reflection;
using System.Text;
using DocumentArchive;
using DocumentArchive.Abstractions;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Abstractions.Policies;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.Extensions.DependencyInjection;

namespace Backend.Tests.DocumentArchive;

/// <summary>
/// Jobs every storage provider does alike, run on one provider (the subclass's storage policy)
/// as the archive registers it (AddDocumentArchive) and hands it out (IDocumentArchiveFactory).
/// </summary>
public abstract class DocumentStorageProviderTests : IDisposable
{
    /// <summary>
    /// Share service of a user without a department: nothing is restricted by department.
    /// </summary>
    public class NoDepartmentShareService : DispatchProxy
    {
        protected override object Invoke(MethodInfo targetMethod, object[] args) => targetMethod.Name switch
        {
            nameof(IDocumentArchiveShareService.GetCurrentDepartmentStationId) => null,
            nameof(IDocumentArchiveShareService.GetAllowedIdsByShare) => null,
            _ => throw new NotSupportedException(targetMethod.Name),
        };
    }

    private readonly ServiceProvider services;
    private readonly Guid siteId = Guid.NewGuid();

    protected DocumentStorageProviderTests(IDocumentStoragePolicy policy)
    {
        var collection = new ServiceCollection();
        collection.AddDocumentArchive(options => options.AddStoragePolicy(policy));
        collection.AddSingleton(DispatchProxy.Create<IDocumentArchiveShareService, NoDepartmentShareService>());
        services = collection.BuildServiceProvider();
    }

    public virtual void Dispose() => services.Dispose();

    /// <summary>
    /// Each archive comes from its own DI scope, as it does per request.
    /// </summary>
    protected Task<IDocumentArchive> NewArchive(Guid fileCategory = default) =>
        services.CreateScope().ServiceProvider.GetRequiredService<IDocumentArchiveFactory>().Create(siteId, "SITE", fileCategory);

    protected static SaveFileDto TextFile(string name, string text, string directoryPath = null) => new()
    {
        Name = name,
        MimeType = "text/plain",
        Content = Encoding.UTF8.GetBytes(text),
        DirectoryPath = directoryPath,
    };

    [Fact]
    public async Task Stored_file_is_listed_downloaded_and_deleted()
    {
        var archive = await NewArchive();

        var saved = await archive.SaveFile(TextFile("report.txt", "hello"));

        var root = await (await NewArchive()).ListRootDirectory(false);
        var listed = Assert.Single(root.Files);
        Assert.Equal(saved.FileId, listed.Id);
        Assert.Equal("report", listed.Name);
        Assert.Equal(".txt", listed.Extension);

        var download = await archive.GetFile(new FileLocationDto(saved.FileId));
        Assert.Equal("report.txt", download.Name);
        Assert.Equal("hello", Encoding.UTF8.GetString(download.Content));

        await archive.DeleteFile(new FileLocationDto(saved.FileId));

        Assert.Empty((await archive.ListRootDirectory(false)).Files);
        await Assert.ThrowsAsync<DocumentArchiveFileNotFoundException>(() => archive.GetFile(new FileLocationDto(saved.FileId)));
    }

    [Fact]
    public async Task Same_name_in_one_folder_gets_a_number_ignoring_case()
    {
        var archive = await NewArchive();

        await archive.SaveFile(TextFile("Report.txt", "a"));
        var second = await archive.SaveFile(TextFile("report.txt", "b"));

        Assert.Equal("report (2)", second.Name);
    }

    [Fact]
    public async Task Saving_into_an_unknown_folder_is_refused()
    {
        var archive = await NewArchive();

        await Assert.ThrowsAsync<DocumentArchiveDirectoryNotFoundException>(
            () => archive.SaveFile(TextFile("report.txt", "a", Guid.NewGuid().ToString())));
    }

    [Fact]
    public async Task Folder_download_zips_its_files_and_subfolders()
    {
        var archive = await NewArchive();
        var folder = await archive.CreateDirectory(null, "Plans", false, null, false, null);
        var subfolder = await archive.CreateDirectory(folder.DirectoryPath, "Drafts", false, null, false, null);
        await archive.SaveFile(TextFile("a.txt", "A", folder.DirectoryPath));
        await archive.SaveFile(TextFile("b.txt", "B", subfolder.DirectoryPath));

        var listing = await archive.ListDirectory(folder.DirectoryPath, false);
        Assert.Equal("Plans", listing.DirectoryName);
        Assert.Equal("Drafts", Assert.Single(listing.Directories).DirectoryName);

        var download = await archive.GetFilesFromDirectory(folder.DirectoryPath);

        using var zip = new ZipArchive(new MemoryStream(download.Content));
        Assert.Equal("application/zip", download.MimeType);
        Assert.Equal(["a.txt", Path.Combine("Drafts", "b.txt")], zip.Entries.Select(e => e.FullName).Order());
    }
}
