/*
 * Gates synchronization actions on whether the target entity is already stored in the repository.
 * Each operation deserializes the event's contract, runs an existence query keyed by the event's
 * Key, and invokes the caller's action only when that check passes. The resolve variants can also
 * reject stale updates by comparing stored and incoming modified dates.
 */
using System;
using System.Threading.Tasks;

using Common;

using DomainModel.Common.Entities.Abstractions;

using DomainServices.Contracts.Synchronization.Events;

using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public abstract class BaseEntitySynchronizationEventHandler<T>(IRepository<T> entityRepository) : BaseSynchronizationEventHandler
    where T : SitedEntity
{
    protected readonly IRepository<T> entityRepository = entityRepository;

    /// <summary>
    /// When shouldCheckExistence is false the action always runs, although the existence query is
    /// still issued.
    /// </summary>
    protected virtual async Task HandleSingleOperation<TContract>(BaseSynchronizationEvent currentEvent, Func<TContract, Task> action, bool shouldCheckExistence = true)
    {
        var entityExist = await CheckExistence(currentEvent.Key.Value, shouldCheckExistence);
        var contract = currentEvent.Contract.ToSpecifiedType<TContract>();
        if (entityExist || !shouldCheckExistence)
        {
            await action(contract);
        }
    }

    protected async Task<bool> ResolveSingleOperation<TContract>(BaseSynchronizationEvent currentEvent, Func<TContract, DateTime>? dateModifiedPicker, Func<TContract, Task> action, bool shouldCheckExistence = true)
    {
        // Adapts a plain action to the Task<bool> overload, so an action that runs reports true
        // and a skipped one false; an override of the virtual overload therefore also filters this
        // one.
        return await ResolveSingleOperation<TContract>(currentEvent, dateModifiedPicker, async contract =>
        {
            await action(contract);
            return true;
        }, shouldCheckExistence);
    }

    protected virtual async Task<bool> ResolveSingleOperation<TContract>(BaseSynchronizationEvent currentEvent, Func<TContract, DateTime>? dateModifiedPicker, Func<TContract, Task<bool>> action, bool shouldCheckExistence = true)
    {
        var contract = currentEvent.Contract.ToSpecifiedType<TContract>();
        var exist = dateModifiedPicker == null
            ? await CheckExistence(currentEvent.Key.Value, shouldCheckExistence)
            : await CheckExistenceAndModifiedDate(currentEvent.Key.Value, dateModifiedPicker(contract), shouldCheckExistence);
        if (exist)
        {
            return await action(contract);
        }

        return false;
    }

    protected virtual async Task<bool> CheckExistenceAndModifiedDate(Guid entityId, DateTime dateModified, bool shouldCheckExistence)
    {
        var existedEntity = await entityRepository.GetFirstOrDefaultAsync(a => a.Id == entityId);
        // With checking on, a stored DateModified of 10:00 passes for an incoming 10:05 and fails
        // for 09:55; with checking off, only a missing entity passes and the date is ignored.
        return shouldCheckExistence ? existedEntity != null 
            && existedEntity.DateModified <= dateModified
            : existedEntity == null;
    }

    protected virtual async Task<bool> CheckExistence(Guid entityId, bool shouldCheckExistence)
    {
        var isExist = await entityRepository.AnyAsync(a => a.Id == entityId);
        return shouldCheckExistence ? isExist : !isExist;
    }
}
