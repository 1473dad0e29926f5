namespace DocumentArchive.Internals.Thubmnails;

/// <summary>
/// Service for generating a thumbnail image.
/// </summary>
public interface IThumbnailGenerator
{
    /// <summary>
    /// Generate thumbnail for file content.
    /// </summary>
    /// <param name="fileBytes">File content.</param>
    /// <param name="width">Thumbnail width.</param>
    /// <param name="height">Thumbnail height.</param>
    Task<ThumbnailResult> GenerateThumbnail(byte[] fileBytes, int width, int height);
}
