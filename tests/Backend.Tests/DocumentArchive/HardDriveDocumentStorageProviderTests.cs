using DocumentArchive.Providers.HardDrive;

namespace Backend.Tests.DocumentArchive;

/// <summary>
/// Runs the hard drive provider on a temporary folder.
/// </summary>
public sealed class HardDriveDocumentStorageProviderTests : DocumentStorageProviderTests
{
    private readonly string storagePath;

    public HardDriveDocumentStorageProviderTests()
        : this(Path.Combine(Path.GetTempPath(), "archive-tests-" + Guid.NewGuid().ToString("N")))
    {
    }

    private HardDriveDocumentStorageProviderTests(string storagePath)
        : base(new HardDriveStoragePolicy(storagePath)) => this.storagePath = storagePath;

    public override void Dispose()
    {
        base.Dispose();
        Directory.Delete(storagePath, true);
    }
}
