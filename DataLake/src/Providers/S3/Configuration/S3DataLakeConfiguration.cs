namespace DataLake.Providers.S3.Configuration;

/// <summary>
/// Connection settings of the S3 data lake storage.
/// </summary>
public sealed class S3DataLakeConfiguration
{
    public string BucketName { get; set; }

    public string ServiceUrl { get; set; }

    public string AccessKeyId { get; set; }

    public string SecretAccessKey { get; set; }

    public bool ForcePathStyle { get; set; } = true;

    public string Region { get; set; }

    public bool AllowInvalidCertificates { get; set; }
}
