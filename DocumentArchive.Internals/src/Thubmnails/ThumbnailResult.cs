namespace DocumentArchive.Internals.Thubmnails;

/// <summary>
/// Result of a thumbnail generation: the thumbnail image or no thumbnail.
/// </summary>
public sealed class ThumbnailResult
{
    /// <summary>
    /// Result for content from which no thumbnail could be made.
    /// </summary>
    public static readonly ThumbnailResult NoThumbnail = new();

    private ThumbnailResult()
    {
        Content = Array.Empty<byte>();
        MimeType = string.Empty;
    }

    public ThumbnailResult(byte[] content, string mimeType, int width, int height)
    {
        Content = content ?? throw new ArgumentNullException(nameof(content));
        MimeType = mimeType;
        Width = width;
        Height = height;
        HasThumbnail = true;
    }

    public bool HasThumbnail { get; }

    public byte[] Content { get; }

    public string MimeType { get; }

    public int Width { get; }

    public int Height { get; }
}
