/*
 * Generic comparison contract: EqualsEntity compares this entity with another entity of type T.
 */
using Framework.DataAccess.Entities;

namespace DomainModel.Common.Entities.Interfaces
{
	public interface IEquatableEntity<T> where T : IEntity
	{
		bool EqualsEntity(T other);
	}
}
