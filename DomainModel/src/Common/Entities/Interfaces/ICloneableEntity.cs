/*
 * Extends IEntity with ShallowCopy, which returns the copy typed as ICloneableEntity.
 */
using Framework.DataAccess.Entities;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface ICloneableEntity : IEntity
    {
        ICloneableEntity ShallowCopy();
    }
}
