/*
 * Declares per-entity synchronization operations for administrative entities that derive from
 * SitedEntity. Entities are added, singly or as a range, and updated from contracts that convert
 * to the entity, with creation or modification parameters. Add, delete and custom update events
 * are published with explicit dates. PublishStoredEvents is a separate call that takes no
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

/// <summary>
/// Add and edit contracts must be reference types convertible to TEntity, and the edit contract
/// must also be a form input contract; the delete contract only needs to be a class.
/// </summary>
public interface IAdministrativeEntitySynchronizationSubservice<
    TEntity,
    AddContract,
    EditContract,
    DeleteContract
>
    where TEntity : SitedEntity
    where AddContract : class, IConvertableToEntity<TEntity>
    where EditContract : class, IConvertableToEntity<TEntity>, IFormInputContract
    where DeleteContract : class
{
    Task<TEntity> Add(
        AddContract contract,
        SynchronizationCreationParams syncParams
    );

    Task<IList<TEntity>> AddRange(
        List<AddContract> contracts,
        SynchronizationCreationParams syncParams
    );

    Task<TEntity> Update(
        EditContract contract,
        SynchronizationModificationParams syncParams
    );

    Task PublishAddEvent(
        AddContract contract,
        Guid id,
        DateTime dateCreated
    );

    /// <summary>
    /// siteId defaults to null when the caller gives no site.
    /// </summary>
    Task PublishDeleteEvent(
        DeleteContract contract,
        DateTime dateDeleted,
        Guid? siteId = null
    );

    /// <summary>
    /// Generic over any class contract, with an explicit event type; key and siteId both default to
    /// null.
    /// </summary>
    Task PublishCustomUpdateEvent<T>(
        T contract,
        SynchronizationEventType eventType,
        DateTime dateModified,
        Guid? key = null,
        Guid? siteId = null)
        where T : class;

    Task PublishStoredEvents();
}
