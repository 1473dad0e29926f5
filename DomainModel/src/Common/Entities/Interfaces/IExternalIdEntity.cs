/*
 * Adds a read-write ExternalId string to an implementing entity.
 */
using Framework.DataAccess.Entities;

namespace DomainModel.Common.Entities.Interfaces
{
    public interface IExternalIdEntity
    {
        string ExternalId { get; set; }
    }
}
