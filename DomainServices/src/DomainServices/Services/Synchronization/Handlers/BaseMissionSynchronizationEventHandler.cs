/*
 * Restricts the entity handlers' single operations to mission events: any event that is not a
 * BaseMissionSynchronizationEvent is skipped before the repository is queried.
 */
using System;
using System.Threading.Tasks;
using DomainModel.Common.Entities.Abstractions;
using DomainServices.Contracts.Synchronization.Events;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

public abstract class BaseMissionSynchronizationEventHandler<T>(IRepository<T> entityRepository) : BaseEntitySynchronizationEventHandler<T>(entityRepository)
    where T : SitedEntity
{
    protected override async Task HandleSingleOperation<TContract>(BaseSynchronizationEvent currentEvent, Func<TContract, Task> action, bool shouldCheckExistence = true)
    {
        // Non-mission events complete without running the action.
        if (currentEvent is BaseMissionSynchronizationEvent)
        {
            await base.HandleSingleOperation(currentEvent, action, shouldCheckExistence);
        }
    }

    /// <summary>
    /// Overriding the Task&lt;bool&gt; overload also covers the base class's Task-returning
    /// ResolveSingleOperation, which delegates here; a non-mission event resolves as false.
    /// </summary>
    protected override async Task<bool> ResolveSingleOperation<TContract>(BaseSynchronizationEvent currentEvent, Func<TContract, DateTime>? dateModifiedPicker, Func<TContract, Task<bool>> action, bool shouldCheckExistence = true)
    {
        if (currentEvent is BaseMissionSynchronizationEvent)
        {
            return await base.ResolveSingleOperation(currentEvent, dateModifiedPicker, action, shouldCheckExistence);
        }

        return false;
    }
}
