/*
 * Internal repository that binds the generic base repository to SecurityEntitiesContext and
 * exposes it as ISecurityEntitiesRepository, for entity classes implementing IEntity.
 */
namespace DomainServices.Repositories
{
    using DomainModel;
    using Framework.DataAccess.DataContext;
    using Framework.DataAccess.DataContext.Repositories;
    using Framework.DataAccess.Entities;

    internal class SecurityEntitiesRepository<TEntity> : Repository<TEntity, SecurityEntitiesContext>
        , ISecurityEntitiesRepository<TEntity>
        where TEntity : class, IEntity
    {
        public SecurityEntitiesRepository(IDataContextProvider<SecurityEntitiesContext> dataContextProvider)
            : base(dataContextProvider)
        { }
    }
}
