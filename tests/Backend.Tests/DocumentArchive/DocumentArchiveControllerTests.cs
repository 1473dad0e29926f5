using System.IO.Compression;
using Backend.Tests.RestApi;
using Common.Enums.EntityEnums;
using Common.Security;
using Contracts.DocumentArchive;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.DocumentArchive.Directories;
using DomainServices.Contracts.DocumentArchive.Download;
using DomainServices.Contracts.DocumentArchive.Files;
using Framework.DataAccess.DataContext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.DocumentArchive;
using MiviZo.Controllers.Maps;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Backend.Tests.DocumentArchive;

/// <summary>
/// The document archive's controllers of the program's container, behind the licence filter, for the signed-in
/// administrator: each file category maps to the identifier the shipped settings give it.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class DocumentArchiveControllerTests(RestApiHostFixture host)
{
    private static IFormFile Png(string fileName)
    {
        var stream = new MemoryStream();
        using (var image = new Image<Rgba32>(64, 48, new Rgba32(200, 30, 30)))
        {
            image.SaveAsPng(stream);
        }

        stream.Position = 0;
        return new FormFile(stream, 0, stream.Length, "File", fileName) { Headers = new HeaderDictionary(), ContentType = "image/png" };
    }

    private static T Ok<T>(ActionResult<T> result) => (T)Assert.IsType<OkObjectResult>(result.Result).Value;

    private static async Task<Guid[]> NewStations(IServiceScope scope, int count)
    {
        var stations = Enumerable.Range(0, count).Select(_ => Guid.NewGuid())
            .Select(id => new DepartmentStation { Id = id, Name = "Station " + id, Abbreviation = id.ToString("N")[..8], DateCreated = DateTime.UtcNow }).ToArray();
        var context = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>().Get();
        context.AddRange(stations);
        await context.SaveChangesAsync();
        return stations.Select(s => s.Id).ToArray();
    }

    private static DocumentArchiveShareFormInputContract Shares(Guid directoryId, params (Guid Department, bool FullAccess)[] values) => new()
    {
        ObjectIds = [new DocumentArchiveShareContract { Id = directoryId, IsDirectory = true }],
        DepartmentValues = values.Select(v => new DocumentArchiveDepartmentShareValueContract { DepartmentStationId = v.Department, HasFullAccess = v.FullAccess, IsInherited = false }).ToList(),
    };

    [Fact]
    public async Task Two_images_uploaded_into_a_new_directory_are_listed_downloaded_and_thumbnailed()
    {
        using var scope = await host.NewSignedInRequest();
        var directories = ActivatorUtilities.CreateInstance<DirectoryController>(scope.ServiceProvider);
        var files = ActivatorUtilities.CreateInstance<FileController>(scope.ServiceProvider);

        var directory = Ok(await directories.CreateDirectory(new CreateDirectoryContract { DirectoryName = "Plans " + Guid.NewGuid().ToString("N")[..8] }));
        foreach (var name in new[] { "north.png", "south.png" })
        {
            Ok(await files.UploadFile(new UploadFileContract { ParentDirectoryPath = directory.CreatedDirectoryPath, File = Png(name) }));
        }

        var listing = Ok(await directories.List(new DirectoryLocationContract { DirectoryPath = directory.CreatedDirectoryPath }));
        Assert.Equal(["north.png", "south.png"], listing.Files.Select(f => f.NameWithExtension).Order());
        var selected = listing.Files.Select(f => new FileLocationContract { FileId = f.FileId, ParentDirectoryPath = directory.CreatedDirectoryPath }).ToList();

        var download = await ActivatorUtilities.CreateInstance<DownloadController>(scope.ServiceProvider).DownloadDirectory(
            new DownloadSelectedContract { DirectoryPath = directory.CreatedDirectoryPath, SelectedDirectories = [], SelectedFiles = selected });
        using (var zip = new ZipArchive(new MemoryStream(Assert.IsType<FileContentResult>(download).FileContents)))
        {
            Assert.Equal(["north.png", "south.png"], zip.Entries.Select(e => e.Name).Order());
        }

        var thumbnails = ActivatorUtilities.CreateInstance<ThumbnailController>(scope.ServiceProvider);
        foreach (var file in selected)
        {
            var thumbnail = await thumbnails.DownloadImageThumbnail(new FileLocationWithCategoryContract { FileId = file.FileId, ParentDirectoryPath = file.ParentDirectoryPath, FileCategory = FileCategoryEnum.DocumentArchive });
            Assert.NotEmpty(Assert.IsType<FileContentResult>(thumbnail).FileContents);
        }

        var shareForm = await ActivatorUtilities.CreateInstance<DocumentArchiveShareController>(scope.ServiceProvider).GetShareForm(true, Guid.Parse(directory.CreatedDirectoryPath));
        Assert.NotNull(shareForm);
    }

    /// <summary>Favourites of any file type are listed (the PostgreSQL provider kept only ".docx" names).</summary>
    [Fact]
    public async Task An_image_and_a_text_file_marked_as_favourites_are_listed_as_favourites()
    {
        using var scope = await host.NewSignedInRequest();
        var files = ActivatorUtilities.CreateInstance<FileController>(scope.ServiceProvider);
        var directory = Ok(await ActivatorUtilities.CreateInstance<DirectoryController>(scope.ServiceProvider)
            .CreateDirectory(new CreateDirectoryContract { DirectoryName = "Favourites " + Guid.NewGuid().ToString("N")[..8] }));
        var text = new MemoryStream("Hydrant at gate 2"u8.ToArray());
        foreach (var file in new[] { Png("gate.png"), new FormFile(text, 0, text.Length, "File", "hydrants.txt") { Headers = new HeaderDictionary(), ContentType = "text/plain" } })
        {
            var uploaded = Ok(await files.UploadFile(new UploadFileContract { ParentDirectoryPath = directory.CreatedDirectoryPath, File = file }));
            Assert.True(Ok(await files.AddToFavourites(new FileLocationContract { FileId = uploaded.CreatedFileId, ParentDirectoryPath = directory.CreatedDirectoryPath })).Success);
        }

        var favourites = Ok(await files.GetFavourites(false)).Files.Select(f => f.NameWithExtension);
        Assert.Contains("gate.png", favourites);
        Assert.Contains("hydrants.txt", favourites);
    }

    [Fact]
    public async Task Share_changes_sent_by_a_department_with_read_access_are_refused()
    {
        using var scope = await host.NewSignedInRequest();
        var stations = await NewStations(scope, 2);
        var shares = ActivatorUtilities.CreateInstance<DocumentArchiveShareController>(scope.ServiceProvider);
        var directory = Ok(await ActivatorUtilities.CreateInstance<DirectoryController>(scope.ServiceProvider)
            .CreateDirectory(new CreateDirectoryContract { DirectoryName = "Shared " + Guid.NewGuid().ToString("N")[..8], MainDepartmentId = stations[0] }));
        var id = Guid.Parse(directory.CreatedDirectoryPath);
        Assert.True((await shares.Edit(Shares(id, (stations[1], false)))).Value.Success);

        var reader = new ClaimsWithSiteIdContract { SiteId = host.SiteId, UserId = Guid.NewGuid(), DepartmentStationId = stations[1], Roles = [] };
        using (scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>().Impersonate(reader))
        {
            Assert.False((await shares.Edit(Shares(id, (stations[1], true)))).Value.Success);
        }
    }

    [Fact]
    public async Task A_department_added_to_a_directory_leaves_the_departments_its_subdirectory_inherited()
    {
        using var scope = await host.NewSignedInRequest();
        var stations = await NewStations(scope, 3);
        var shares = ActivatorUtilities.CreateInstance<DocumentArchiveShareController>(scope.ServiceProvider);
        var directories = ActivatorUtilities.CreateInstance<DirectoryController>(scope.ServiceProvider);
        var parent = Ok(await directories.CreateDirectory(new CreateDirectoryContract { DirectoryName = "Plans " + Guid.NewGuid().ToString("N")[..8] }));
        var parentId = Guid.Parse(parent.CreatedDirectoryPath);
        Assert.True((await shares.Edit(Shares(parentId, (stations[0], true)))).Value.Success);
        var child = Ok(await directories.CreateDirectory(new CreateDirectoryContract { DirectoryName = "Drafts", ParentDirectoryPath = parent.CreatedDirectoryPath }));
        var childId = Guid.Parse(child.CreatedDirectoryPath);
        Assert.True((await shares.Edit(Shares(childId, (stations[2], true)))).Value.Success);

        Assert.True((await shares.Edit(Shares(parentId, (stations[0], true), (stations[1], true)))).Value.Success);

        var childShares = (await shares.GetShareForm(true, childId)).DepartmentValues.Select(v => v.DepartmentStationId);
        Assert.Equal(stations[..2].Order(), childShares.Order());
    }

    [Fact]
    public async Task Map_image_is_uploaded_and_downloaded_again()
    {
        using var scope = await host.NewSignedInRequest();
        var mapImages = ActivatorUtilities.CreateInstance<MapImageController>(scope.ServiceProvider);

        var uploaded = Ok(await mapImages.UploadMapImage(new UploadFileContract { File = Png("overlay.png") }));
        var downloaded = await mapImages.DownloadImage(new FileLocationContract { FileId = uploaded.CreatedFileId });

        Assert.Equal("image/png", Assert.IsType<FileContentResult>(downloaded).ContentType);
    }
}
