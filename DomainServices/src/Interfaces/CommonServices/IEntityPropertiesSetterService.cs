/*
 * Stamps creation and modification dates, ids and synchronization parameters onto entities. Each
 * method returns a T.
 */
namespace Interfaces.CommonServices
{
    using DomainServices.Contracts.Synchronization.Common;
    using Framework.DataAccess.Entities;
    using System;

    public interface IEntityPropertiesSetterService
    {
        /// <summary>
        /// The date is nullable, and the same holds for SetDateModified.
        /// </summary>
        T SetDateCreated<T>(
            T entity,
            DateTime? dateCreated)
            where T : IEntity;

        T SetDateModified<T>(
            T entity,
            DateTime? dateModified)
            where T : IEntity;

        T SetIdAndDateCreated<T>(
            T entity,
            Guid? id,
            DateTime? dateCreated)
            where T : IEntity;

        /// <summary>
        /// Overloaded on the parameter type: creation parameters and modification parameters go to
        /// separate overloads.
        /// </summary>
        T ApplySynchronizationParams<T>(
            T entity,
            SynchronizedEntityCreationParams syncedEntityParams)
            where T : IEntity;

        T ApplySynchronizationParams<T>(
            T entity,
            SynchronizedEntityModificationParams syncedEntityParams)
            where T : IEntity;
    }
}
