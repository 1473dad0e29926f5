/*
 * Holds the storage root, site and optional file category that one storage operation runs against;
 * this provider needs no connection string, so ConnectionString stays null.
 */
using DocumentArchive.Abstractions.Storage;

namespace DocumentArchive.Providers.HardDrive;

internal class HardDriveStoragePolicyExecutionContext : IDocumentStorageExecutionContext
{
    public string StoragePath { get; }

    public Guid SiteId { get; }

    public string SiteCode { get; }

    public Guid FileCategory { get; }

    public bool IsMissionContext { get; }

    public string ConnectionString { get; } = null;

    public HardDriveStoragePolicyExecutionContext(string storagePath, Guid siteId, string siteCode)
    {
        StoragePath = storagePath ?? throw new ArgumentNullException(nameof(storagePath));
        SiteId = siteId;
        SiteCode = siteCode ?? throw new ArgumentNullException(nameof(siteCode));
        IsMissionContext = true;
    }

    /// <summary>
    /// Runs the three-argument constructor first, which checks the path and site code and sets
    /// IsMissionContext to true, then adds the category and sets the flag to false.
    /// </summary>
    public HardDriveStoragePolicyExecutionContext(string storagePath, Guid siteId, string siteCode, Guid fileCategory) : this(storagePath, siteId, siteCode)
    {
        FileCategory = fileCategory;
        IsMissionContext = false;
    }
}
