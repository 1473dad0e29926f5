namespace DocumentArchive.Providers.S3Storage;

/// <summary>
/// Constant values of the S3 storage provider.
/// </summary>
internal static class Constants
{
    public const string MimeTypeImageJpeg = "image/jpeg";
}
