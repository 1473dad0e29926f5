/*
 * Builds S3 storage execution contexts from settings read once from the
 * "DocumentArchive:S3Storage" configuration section. The constructor binds that section into
 * S3Configuration. Both factory methods pass that object to a new S3StoragePolicyExecutionContext,
 * which copies and checks the individual settings.
 */
using System;
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals;
using DocumentArchive.Providers.S3Storage.Configuration;
using DocumentArchive.Providers.S3Storage.Services;
using DocumentArchive.Providers.S3Storage.ServiceConfiguration;
using Microsoft.Extensions.Configuration;

namespace DocumentArchive.Providers.S3Storage;

/// <summary>
/// S3 兼容對象儲存的文件儲存策略實作
/// </summary>
public sealed class S3StoragePolicy : DocumentStoragePolicy
{
    /// <summary>
    /// Contexts copy values out of this object when they are built, so changing it later affects
    /// only contexts created afterwards.
    /// </summary>
    public S3StorageConfiguration S3Configuration;
    
    public override IDocumentStorageProviderServiceConfiguration ServiceConfiguration => new S3DocumentStorageProviderServiceConfiguration();

    public override Type DocumentStorageProviderType => typeof(S3DocumentStorageProvider);

    public S3StoragePolicy(IConfiguration configuration)
    {
        S3StorageConfiguration? s3Configuration = configuration.GetSection("DocumentArchive:S3Storage").Get<S3StorageConfiguration>();
        // A missing section yields null and fails construction here. Missing individual keys are
        // caught only later, when a context is built from this configuration.
        if (s3Configuration is null)
        {
            throw new ArgumentNullException(nameof(configuration));
        }
        S3Configuration = s3Configuration;
    }

    public override IDocumentStorageExecutionContext ToStorageExecutionContext(Guid siteId, string siteCode, Guid fileCategory)
    {
        return new S3StoragePolicyExecutionContext(this.S3Configuration, siteId, siteCode, fileCategory);
    }

    public override IDocumentStorageExecutionContext ToMissionStorageExecutionContext(Guid siteId, string siteCode)
    {
        return new S3StoragePolicyExecutionContext(this.S3Configuration, siteId, siteCode);
    }
}
