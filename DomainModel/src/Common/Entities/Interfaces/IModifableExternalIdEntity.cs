/*
 * Adds a read-write ExternalId string, the same shape as IExternalIdEntity.
 */
using Framework.DataAccess.Entities;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IModifableExternalIdEntity
    {
        string ExternalId { get; set; }
    }
}
