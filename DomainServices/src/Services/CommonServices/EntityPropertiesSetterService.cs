using DomainServices.Contracts.Synchronization.Common;
using Framework.DataAccess.Entities;
using Interfaces.CommonServices;

namespace Services.CommonServices;

/// <summary>
/// Applies ids and dates given by the caller (for example taken over from a synchronization event);
/// a missing value leaves the entity's own value in place.
/// </summary>
internal class EntityPropertiesSetterService : IEntityPropertiesSetterService
{
    public T SetDateCreated<T>(T entity, DateTime? dateCreated) where T : IEntity
    {
        if (dateCreated.HasValue)
        {
            entity.DateCreated = dateCreated.Value;
        }

        return entity;
    }

    public T SetDateModified<T>(T entity, DateTime? dateModified) where T : IEntity
    {
        if (dateModified.HasValue)
        {
            entity.DateModified = dateModified.Value;
        }

        return entity;
    }

    public T SetIdAndDateCreated<T>(T entity, Guid? id, DateTime? dateCreated) where T : IEntity
    {
        if (id.HasValue)
        {
            entity.Id = id.Value;
        }

        return SetDateCreated(entity, dateCreated);
    }

    public T ApplySynchronizationParams<T>(T entity, SynchronizedEntityCreationParams syncedEntityParams) where T : IEntity
    {
        if (syncedEntityParams == null)
        {
            return entity;
        }

        return SetIdAndDateCreated(entity, syncedEntityParams.Id, syncedEntityParams.DateCreated);
    }

    public T ApplySynchronizationParams<T>(T entity, SynchronizedEntityModificationParams syncedEntityParams) where T : IEntity
    {
        if (syncedEntityParams == null)
        {
            return entity;
        }

        return SetDateModified(entity, syncedEntityParams.DateModified);
    }
}
