using Framework.DataAccess.DataContext.Repositories;
using Framework.DataAccess.Entities;

namespace DocumentArchive.Providers.SqlServer.DataAccess.Interfaces;

/// <summary>
/// Repository over the document archive context.
/// </summary>
internal interface IDocumentArchiveEntitiesRepository<TEntity> : IRepository<TEntity>
    where TEntity : class, IEntity
{
}
