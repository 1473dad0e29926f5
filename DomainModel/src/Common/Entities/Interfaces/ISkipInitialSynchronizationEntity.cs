/*
 * Extends IEntity with a read-write SkipInitialSynchronization flag.
 */
using Framework.DataAccess.Entities;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface ISkipInitialSynchronizationEntity : IEntity
    {
        public bool SkipInitialSynchronization { get; set; }
    }
}
