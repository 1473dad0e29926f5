using System.IO.Compression;
using System.Reflection;
using System.Text;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Abstractions.Exceptions;
using DocumentArchive.Providers.HardDrive;
using DomainServices.Interfaces.DocumentArchive;
using Microsoft.Extensions.DependencyInjection;

namespace Backend.Tests.DocumentArchive;

/// <summary>
/// Runs the hard drive provider, as its policy registers it, on a temporary folder.
/// </summary>
public sealed class HardDriveDocumentStorageProviderTests : IDisposable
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

    private readonly string storagePath = Path.Combine(Path.GetTempPath(), "archive-tests-" + Guid.NewGuid().ToString("N"));
    private readonly HardDriveStoragePolicy policy;
    private readonly ServiceProvider services;
    private readonly Guid siteId = Guid.NewGuid();

    public HardDriveDocumentStorageProviderTests()
    {
        policy = new HardDriveStoragePolicy(storagePath);
        var collection = new ServiceCollection();
        policy.ServiceConfiguration.AddServices(collection);
        collection.AddSingleton(DispatchProxy.Create<IDocumentArchiveShareService, NoDepartmentShareService>());
        services = collection.BuildServiceProvider();
    }

    public void Dispose()
    {
        services.Dispose();
        Directory.Delete(storagePath, true);
    }

    /// <summary>
    /// Each provider comes from its own DI scope, as it does per request.
    /// </summary>
    private async Task<HardDriveDocumentStorageProvider> NewProvider()
    {
        var provider = services.CreateScope().ServiceProvider.GetRequiredService<HardDriveDocumentStorageProvider>();
        await provider.SetExecutionContext(policy.ToStorageExecutionContext(siteId, "SITE", Guid.Empty));
        return provider;
    }

    private static SaveFileDto TextFile(string name, string text, string directoryPath = null) => new()
    {
        Name = name,
        MimeType = "text/plain",
        Content = Encoding.UTF8.GetBytes(text),
        DirectoryPath = directoryPath,
    };

    [Fact]
    public async Task Stored_file_is_listed_downloaded_and_deleted()
    {
        var provider = await NewProvider();

        var saved = await provider.SaveFile(TextFile("report.txt", "hello"));

        var root = await (await NewProvider()).ListRootDirectory(false);
        var listed = Assert.Single(root.Files);
        Assert.Equal(saved.FileId, listed.Id);
        Assert.Equal("report", listed.Name);
        Assert.Equal(".txt", listed.Extension);

        var download = await provider.GetFile(new FileLocationDto(saved.FileId));
        Assert.Equal("report.txt", download.Name);
        Assert.Equal("hello", Encoding.UTF8.GetString(download.Content));

        await provider.DeleteFile(new FileLocationDto(saved.FileId));

        Assert.Empty((await provider.ListRootDirectory(false)).Files);
        await Assert.ThrowsAsync<DocumentArchiveFileNotFoundException>(() => provider.GetFile(new FileLocationDto(saved.FileId)));
    }

    [Fact]
    public async Task Same_name_in_one_folder_gets_a_number_ignoring_case()
    {
        var provider = await NewProvider();

        await provider.SaveFile(TextFile("Report.txt", "a"));
        var second = await provider.SaveFile(TextFile("report.txt", "b"));

        Assert.Equal("report (2)", second.Name);
    }

    [Fact]
    public async Task Saving_into_an_unknown_folder_is_refused()
    {
        var provider = await NewProvider();

        await Assert.ThrowsAsync<DocumentArchiveDirectoryNotFoundException>(
            () => provider.SaveFile(TextFile("report.txt", "a", Guid.NewGuid().ToString())));
    }

    [Fact]
    public async Task Folder_download_zips_its_files_and_subfolders()
    {
        var provider = await NewProvider();
        var folder = await provider.CreateDirectory(null, "Plans", false, null, false, null);
        var subfolder = await provider.CreateDirectory(folder.DirectoryPath, "Drafts", false, null, false, null);
        await provider.SaveFile(TextFile("a.txt", "A", folder.DirectoryPath));
        await provider.SaveFile(TextFile("b.txt", "B", subfolder.DirectoryPath));

        var listing = await provider.ListDirectory(folder.DirectoryPath, false);
        Assert.Equal("Plans", listing.DirectoryName);
        Assert.Equal("Drafts", Assert.Single(listing.Directories).DirectoryName);

        var download = await provider.GetFilesFromDirectory(folder.DirectoryPath);

        using var zip = new ZipArchive(new MemoryStream(download.Content));
        Assert.Equal("application/zip", download.MimeType);
        Assert.Equal(["a.txt", Path.Combine("Drafts", "b.txt")], zip.Entries.Select(e => e.FullName).Order());
    }
}
