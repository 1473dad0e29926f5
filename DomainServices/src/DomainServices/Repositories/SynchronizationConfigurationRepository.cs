/*
 * Binds the generic base repository to SynchronizationConfigurationContext and exposes it as
 * ISynchronizationConfigurationRepository, so entity classes implementing IEntity are stored
 * through that context.
 */
namespace DomainServices.Repositories
{
    using DomainModel;
    using Framework.DataAccess.DataContext;
    using Framework.DataAccess.DataContext.Repositories;
    using Framework.DataAccess.Entities;

    public class SynchronizationConfigurationRepository<TEntity> : Repository<TEntity, SynchronizationConfigurationContext>
        , ISynchronizationConfigurationRepository<TEntity>
        where TEntity : class, IEntity
    {
        public SynchronizationConfigurationRepository(IDataContextProvider<SynchronizationConfigurationContext> dataContextProvider)
            : base(dataContextProvider)
        { }
    }
}
