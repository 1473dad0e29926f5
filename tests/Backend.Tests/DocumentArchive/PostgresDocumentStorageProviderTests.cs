using Backend.Tests.DomainModel;
using DocumentArchive.Abstractions.Dtos;
using DocumentArchive.Providers.SqlServer;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Backend.Tests.DocumentArchive;

/// <summary>
/// Runs the PostgreSQL provider on a throwaway database; its policy applies the provider's own migrations.
/// </summary>
public sealed class PostgresDocumentStorageProviderTests : DocumentStorageProviderTests
{
    private readonly PostgresTestDatabase database;

    public PostgresDocumentStorageProviderTests()
        : this(new PostgresTestDatabase())
    {
    }

    private PostgresDocumentStorageProviderTests(PostgresTestDatabase database)
        : base(new PostgresSqlServerStoragePolicy(database.ConnectionString)) => this.database = database;

    public override void Dispose()
    {
        base.Dispose();
        database.Dispose();
    }

    [Fact]
    public async Task Image_gets_a_png_thumbnail_cropped_to_100_pixels_and_text_gets_none()
    {
        var archive = await NewArchive();
        using var image = new Image<Rgba32>(300, 200, Color.Red);
        using var png = new MemoryStream();
        await image.SaveAsPngAsync(png);

        var picture = await archive.SaveFile(new SaveFileDto { Name = "map.png", MimeType = "image/png", Content = png.ToArray() });
        var text = await archive.SaveFile(TextFile("notes.txt", "no image"));

        var thumbnail = await archive.GetFileThumbnailOrNull(new FileLocationDto(picture.FileId));
        Assert.Equal("image/png", thumbnail.MimeType);
        using var thumbnailImage = Image.Load(thumbnail.Content);
        Assert.Equal((100, 100), (thumbnailImage.Width, thumbnailImage.Height));
        Assert.Null(await archive.GetFileThumbnailOrNull(new FileLocationDto(text.FileId)));
    }

    [Fact]
    public async Task Files_of_another_file_category_are_not_seen()
    {
        var saved = await (await NewArchive(Guid.NewGuid())).SaveFile(TextFile("report.txt", "hello"));

        var otherCategory = await NewArchive(Guid.NewGuid());

        Assert.Empty((await otherCategory.ListRootDirectory(false)).Files);
        Assert.Empty(await otherCategory.GetFilesMetadata([saved.FileId]));
    }
}
