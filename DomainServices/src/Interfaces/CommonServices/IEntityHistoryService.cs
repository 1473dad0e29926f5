/*
 * Takes an entity, a candidate history record and the history repository, and adds history when
 * the implementation decides it is needed.
 */
namespace Interfaces.CommonServices
{
    using DomainModel.Common.Entities.Interfaces;
    using Framework.DataAccess.DataContext.Repositories;
    using Framework.DataAccess.Entities;
    using System.Threading.Tasks;

    public interface IEntityHistoryService
    {
        /// <summary>
        /// Both types implement IEquatableEntity of the history type, so they can be compared. The
        /// history type must also be a cloneable class.
        /// </summary>
        Task AddHistoryIfNecessary<TEntity, TEntityHistory>(
            TEntity entity,
            TEntityHistory entityHistory,
            IRepository<TEntityHistory> entityHistoryRepository)
            where TEntity : IEntity, IEquatableEntity<TEntityHistory>
            where TEntityHistory : class, IEntity, IEquatableEntity<TEntityHistory>, ICloneableEntity;
    }
}
