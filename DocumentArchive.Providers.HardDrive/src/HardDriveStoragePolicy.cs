/*
 * Configures hard-drive document storage under one root folder. The constructor records the path
 * and creates the folder if it is missing. The two factory methods then hand that path to a new
 * execution context: one is tied to a file category and the other is for mission-wide use.
 */
using System.IO;
using DocumentArchive.Abstractions.Storage;
using DocumentArchive.Internals;
using DocumentArchive.Providers.HardDrive.ServiceConfiguration;

namespace DocumentArchive.Providers.HardDrive;

public sealed class HardDriveStoragePolicy : DocumentStoragePolicy
{
    public string StoragePath { get; }

    public override Type DocumentStorageProviderType => typeof(HardDriveDocumentStorageProvider);
    /// <summary>
    /// A new configuration object is built on every read of this property.
    /// </summary>
    public override IDocumentStorageProviderServiceConfiguration ServiceConfiguration => new HardDriveDocumentStorageProviderServiceConfiguration();

    public HardDriveStoragePolicy(string storagePath)
    {
        StoragePath = storagePath ?? throw new ArgumentNullException(nameof(storagePath));
        InitializeResources();
    }

    private void InitializeResources()
    {
        if (!Directory.Exists(StoragePath))
        {
            Directory.CreateDirectory(StoragePath);
        }
    }

    public override IDocumentStorageExecutionContext ToStorageExecutionContext(Guid siteId, string siteCode, Guid fileCategory)
    {
        return new HardDriveStoragePolicyExecutionContext(StoragePath, siteId, siteCode, fileCategory);
    }

    /// <summary>
    /// Mission contexts carry no file category and report IsMissionContext as true.
    /// </summary>
    public override IDocumentStorageExecutionContext ToMissionStorageExecutionContext(Guid siteId, string siteCode)
    {
        return new HardDriveStoragePolicyExecutionContext(StoragePath, siteId, siteCode);
    }
}
