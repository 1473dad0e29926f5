namespace DocumentArchive.Providers.S3Storage.Configuration;

/// <summary>
/// Configuration for S3-compatible storage provider (AWS S3, Linode Object Storage, MinIO, etc.)
/// </summary>
public class S3StorageConfiguration
{
    /// <summary>
    /// The S3 bucket name where files will be stored.
    /// </summary>
    public string BucketName { get; set; }

    /// <summary>
    /// AWS Access Key ID for authentication.
    /// </summary>
    public string AccessKeyId { get; set; }

    /// <summary>
    /// AWS Secret Access Key for authentication.
    /// </summary>
    public string SecretAccessKey { get; set; }

    /// <summary>
    /// The service URL for S3 endpoints.
    /// Set this to use S3-compatible providers (e.g., Linode, MinIO).
    /// Example for Linode: "https://us-east-1.linodeobjects.com"
    /// Example for custom endpoint: "https://storage.example"
    /// Leave null or empty for AWS S3.
    /// </summary>
    public string ServiceUrl { get; set; }

    /// <summary>
    /// Force path-style requests instead of virtual-hosted-style.
    /// Set to true for S3-compatible providers that require path-style (e.g., Linode, MinIO).
    /// Set to false for AWS S3 standard behavior.
    /// </summary>
    public bool? ForcePathStyle { get; set; }
}
