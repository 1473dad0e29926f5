namespace DomainServices.Repositories
{
    using Framework.DataAccess.DataContext.Repositories;
    using Framework.DataAccess.Entities;

    public interface ISiteEntitiesRepository<TEntity> : IRepository<TEntity>
        where TEntity : class, IEntity
    {
    }
}
