/*
 * A generic repository for any class implementing IEntity that binds the base Repository to this
 * context. It adds no members and only passes the injected context provider on to the base.
 */
using DocumentArchive.Providers.SqlServer.DataAccess.Interfaces;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;

namespace DocumentArchive.Providers.SqlServer.DataAccess;

internal class DocumentArchiveEntitiesRepository<TEntity>
    : Repository<TEntity, DocumentArchiveEntitiesContext>, IDocumentArchiveEntitiesRepository<TEntity>
    where TEntity : class, IEntity
{
    public DocumentArchiveEntitiesRepository(IDataContextProvider<DocumentArchiveEntitiesContext> dataContextProvider)
        : base(dataContextProvider)
    {
    }
}
