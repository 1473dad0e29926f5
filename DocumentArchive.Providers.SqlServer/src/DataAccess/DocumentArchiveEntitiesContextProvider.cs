/*
 * A context provider whose CreateDbContext always throws NotSupportedException, so contexts must
 * come from a factory passed to the shared data context scope.
 */
using Framework.DataAccess.DataContext;

namespace DocumentArchive.Providers.SqlServer.DataAccess;

internal class DocumentArchiveEntitiesContextProvider : DataContextProvider<DocumentArchiveEntitiesContext>
{
    protected override DocumentArchiveEntitiesContext CreateDbContext()
    {
        throw new NotSupportedException("No implicit DbContext creation supported. Pass DbContext factory to shared data context scope instead.");
    }
}
