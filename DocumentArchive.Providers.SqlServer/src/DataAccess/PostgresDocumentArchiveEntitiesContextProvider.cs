/*
 * Registers the archive context type with the shared data-context provider but refuses implicit
 * creation: CreateDbContext throws, so scopes need an explicit factory.
 */
using System;

using DocumentArchive.Abstractions.Storage;

using Framework.DataAccess.DataContext;

namespace DocumentArchive.Providers.SqlServer.DataAccess;

internal class PostgresDocumentArchiveEntitiesContextProvider : DataContextProvider<DocumentArchiveEntitiesContext>
{
    protected override DocumentArchiveEntitiesContext CreateDbContext()
    {
        throw new NotSupportedException("No implicit DbContext creation supported. Pass DbContext factory to shared data context scope instead.");
    }
}
