/*
 * Makes a PNG thumbnail of the given file bytes at the requested size, first checking with
 * ImageSharp whether the bytes are a recognized image and returning ThumbnailResult.NoThumbnail
 * when they are not or when resizing yields nothing.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;

using Common;

namespace DocumentArchive.Internals.Thubmnails;

/// <inheritdoc />
internal class ThumbnailGenerator
    : IThumbnailGenerator
{
    /// <inheritdoc />
    public async Task<ThumbnailResult> GenerateThumbnail(byte[] fileBytes, int width, int height)
    {
        if (fileBytes == null)
        {
            throw new ArgumentNullException(nameof(fileBytes));
        }

        using MemoryStream inputStream = new(fileBytes);

        IImageFormat? imageFormat = await Image.DetectFormatAsync(inputStream);

        if (imageFormat is null)
        {
            return ThumbnailResult.NoThumbnail;
        }

        byte[]? resizedImage = await ImageProcessingHelper.GetResizedPngImage(inputStream, width, height);

        if (resizedImage is null)
        {
            return ThumbnailResult.NoThumbnail;
        }

        try
        {
            // The width, height and MIME type reported here come from the arguments and the PNG
            // format, not from measuring the resized output.
            return new ThumbnailResult(resizedImage, PngFormat.Instance.DefaultMimeType, width, height);
        }
        catch (UnknownImageFormatException)
        {
            // this was already covered by DetectFormatAsync so this condition should not happen. and if it happens return no thumbnail
            return ThumbnailResult.NoThumbnail;
        }
    }
}
