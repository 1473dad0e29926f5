using DocumentArchive.Internals.Interfaces;

namespace DocumentArchive.Providers.HardDrive.Interfaces;

/// <summary>
/// File download subservice of the hard drive provider.
/// </summary>
internal interface IHardDriveFileDownloadSubservice : IFileDownloadSubservice
{
}
