/*
 * Binds the generic base repository to SiteEntitiesContext and exposes it as
 * ISiteEntitiesRepository, for any entity class implementing IEntity.
 */
namespace DomainServices.Repositories
{
    using DomainModel;
    using Framework.DataAccess.DataContext;
    using Framework.DataAccess.DataContext.Repositories;
    using Framework.DataAccess.Entities;

    public class SiteEntitiesRepository<TEntity> : Repository<TEntity, SiteEntitiesContext>
        , ISiteEntitiesRepository<TEntity>
        where TEntity : class, IEntity
    {
        public SiteEntitiesRepository(IDataContextProvider<SiteEntitiesContext> dataContextProvider)
            : base(dataContextProvider)
        { }
    }
}
