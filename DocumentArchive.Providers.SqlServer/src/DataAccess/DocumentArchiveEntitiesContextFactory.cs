/*
 * Lets EF Core design-time tools create the context through CreateDbContext, using the
 * connection-string constructor, so site and category stay at their defaults.
 */
using Microsoft.EntityFrameworkCore.Design;
namespace DocumentArchive.Providers.SqlServer.DataAccess;

internal class DocumentArchiveEntitiesContextFactory : IDesignTimeDbContextFactory<DocumentArchiveEntitiesContext>
{
    public DocumentArchiveEntitiesContext CreateDbContext(string[] args)
    {
        var connectionString = "dummy-design-time-connection-string";
        return new DocumentArchiveEntitiesContext(connectionString);
    }
}
