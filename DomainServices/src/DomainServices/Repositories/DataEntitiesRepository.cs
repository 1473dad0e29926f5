/*
 * Binds the generic base repository to DataEntitiesContext, so any entity class implementing
 * IEntity is read and written through contexts supplied by the injected provider.
 */
namespace DomainServices.Repositories
{
    using DomainModel;
    using Framework.DataAccess.DataContext;
    using Framework.DataAccess.DataContext.Repositories;
    using Framework.DataAccess.Entities;

    public class DataEntitiesRepository<TEntity> : Repository<TEntity, DataEntitiesContext>
        where TEntity : class, IEntity
    {
        public DataEntitiesRepository(IDataContextProvider<DataEntitiesContext> dataContextProvider)
            : base(dataContextProvider)
        { }
    }
}
