using DocumentArchive.Internals.Interfaces;

namespace DocumentArchive.Providers.SqlServer.Interfaces;

/// <summary>
/// Document naming subservice of the SQL providers.
/// </summary>
internal interface ISqlProviderDocumentNamingSubservice : IDocumentNamingSubservice
{
}
