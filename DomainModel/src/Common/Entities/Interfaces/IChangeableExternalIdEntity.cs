/*
 * Adds a single read-write AllowExternalIdChange flag to an implementing entity.
 */
using Framework.DataAccess.Entities;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IChangeableExternalIdEntity
    {
        bool AllowExternalIdChange { get; set; }
    }
}
