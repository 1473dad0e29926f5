/*
 * Carries the S3 connection settings and site identity for one storage operation, copied from an
 * S3StorageConfiguration when it is built. The three-argument constructor checks the settings and
 * marks the context as a mission context. The four-argument constructor chains to it first, then
 * adds the file category and clears the mission flag.
 */
using System;
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Providers.S3Storage.Configuration;

namespace DocumentArchive.Providers.S3Storage;

/// <summary>
/// S3StorageExecutionContext
/// </summary>
internal class S3StoragePolicyExecutionContext : IDocumentStorageExecutionContext
{
    public string BucketName { get; }

    public string AccessKeyId { get; }

    public string SecretAccessKey { get; }

    public string ServiceUrl { get; }

    public bool ForcePathStyle { get; }

    /// <summary>
    /// SiteId
    /// </summary>
    public Guid SiteId { get; }

    /// <summary>
    /// SiteCode
    /// </summary>
    public string SiteCode { get; }

    /// <summary>
    /// FileCategory
    /// </summary>
    public Guid FileCategory { get; }

    /// <summary>
    /// 指示此執行環境上下文是否表示任務（Mission）類型的上下文。
    /// </summary>
    public bool IsMissionContext { get; }

    /// <summary>
    /// ConnectionString
    /// </summary>
    public string ConnectionString { get; }

    public S3StoragePolicyExecutionContext(S3StorageConfiguration configuration, Guid siteId, string siteCode)
    {
        // The required settings are checked in this order, and a null one throws
        // ArgumentNullException carrying that setting's name; empty strings are accepted.
        this.BucketName = configuration.BucketName ?? throw new ArgumentNullException(nameof(configuration.BucketName));
        this.AccessKeyId = configuration.AccessKeyId ?? throw new ArgumentNullException(nameof(configuration.AccessKeyId));
        this.SecretAccessKey = configuration.SecretAccessKey ?? throw new ArgumentNullException(nameof(configuration.SecretAccessKey));
        this.ServiceUrl = configuration.ServiceUrl ?? throw new ArgumentNullException(nameof(configuration.ServiceUrl));
        // An unset ForcePathStyle defaults to true.
        this.ForcePathStyle = configuration.ForcePathStyle ?? true;
        this.SiteId = siteId;
        this.SiteCode = siteCode ?? throw new ArgumentNullException(nameof(siteCode));
        this.IsMissionContext = true;
    }

    public S3StoragePolicyExecutionContext(S3StorageConfiguration configuration, Guid siteId, string siteCode, Guid fileCategory) : this(configuration, siteId, siteCode)
    {
        this.FileCategory = fileCategory;
        // This runs after the chained constructor has set the flag to true, so category contexts
        // end up false, while mission contexts keep FileCategory at Guid.Empty.
        this.IsMissionContext = false;
    }
}
