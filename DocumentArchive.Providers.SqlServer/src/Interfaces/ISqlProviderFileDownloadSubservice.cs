using DocumentArchive.Internals.Interfaces;

namespace DocumentArchive.Providers.SqlServer.Interfaces;

/// <summary>
/// File download subservice of the SQL providers.
/// </summary>
internal interface ISqlProviderFileDownloadSubservice : IFileDownloadSubservice
{
}
