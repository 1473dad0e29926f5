/*
 * Populates the implementer from an entity of type T.
 */
using DomainModel.Common.Entities.Abstractions;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IFillableFromEntity<T>
        where T : Entity
    {
        void FillFromEntity(T entity);
    }
}
