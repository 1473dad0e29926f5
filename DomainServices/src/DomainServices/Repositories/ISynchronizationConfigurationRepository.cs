namespace DomainServices.Repositories
{
    using Framework.DataAccess.DataContext.Repositories;
    using Framework.DataAccess.Entities;

    public interface ISynchronizationConfigurationRepository<TEntity> : IRepository<TEntity>
        where TEntity : class, IEntity
    {
    }
}
