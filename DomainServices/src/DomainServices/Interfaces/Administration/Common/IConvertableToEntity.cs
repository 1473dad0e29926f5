/*
 * Builds an entity of type T, optionally given an existing instance.
 */
using DomainModel.Common.Entities.Abstractions;

namespace DomainServices.Interfaces.Administration.Common
{
    public interface IConvertableToEntity<T>
        where T : Entity
    {
        T GetEntity(T entity = null);
    }
}
