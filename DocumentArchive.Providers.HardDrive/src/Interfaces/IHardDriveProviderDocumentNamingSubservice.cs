using DocumentArchive.Internals.Interfaces;

namespace DocumentArchive.Providers.HardDrive.Interfaces;

/// <summary>
/// Document naming subservice of the hard drive provider.
/// </summary>
internal interface IHardDriveProviderDocumentNamingSubservice : IDocumentNamingSubservice
{
}
