/*
 * Reorders an active CRM task within its mission and department across two numbered queues:
 * high-priority tasks, limited to five slots, and low-priority tasks. UpdateTaskOrder validates
 * the requested 1-based position, then loads the target and its active peers. It splices the
 * target into the chosen queue, moves any high-priority overflow to the head of the low-priority
 * queue, then renumbers both queues from 1. Only tasks whose flag or order actually changed are
 * saved and recorded in the message synchronization context, all inside one transaction committed
 * at the end.
 */
using DomainModel;
using DomainModel.Entitites.Crm;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Services.Messages.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.MissionServices;

internal class CrmTaskOrderSubservice : ICrmTaskOrderSubservice
{
    private const int MinOrderValue = 1;
    /// <summary>
    /// Upper bound checked when validating a high-priority order; MaxOrderValueForHighPriorityTasks
    /// separately caps the queue length when overflow is moved.
    /// </summary>
    private const int HighPriorityTasksCount = 5;
    private const int MaxOrderValueForHighPriorityTasks = 5;

    private readonly IRepository<CrmTask> crmTaskRepository;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;

    public CrmTaskOrderSubservice(
        IRepository<CrmTask> crmTaskRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider)
    {
        this.crmTaskRepository = crmTaskRepository;
        this.dataContextProvider = dataContextProvider;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
    }



    public async Task<CrmTask> UpdateTaskOrder(Guid crmTaskId, bool isHighPriority, int? order)
    {
        // Fetched before any change so that ApplyTemplateIfNecessary can be applied to each task
        // updated below.
        MessageSynchronizationContext synchronizationContext = this.messageSynchronizationContextProvider.GetContext(true);

        using IDbContextTransaction transactionScope = this.dataContextProvider.CreateTransactionScope();

        // A null order passes this check because lifted comparisons with null are false, and below
        // it means append to the end of the chosen queue. Throwing here disposes the transaction
        // uncommitted, so nothing is written.
        if (order < MinOrderValue || (isHighPriority && order > HighPriorityTasksCount))
        {
            throw new ArgumentOutOfRangeException(nameof(order));
        }

        // Find the task currently being reordered

        CrmTask? crmTaskBeingReordered = await this.crmTaskRepository.GetAll()
            .Where(t => t.Id == crmTaskId)
            .Where(t => t.Messages.Any(m => CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status)))
            .SingleOrDefaultAsync();

        // A missing task and a task with no active message are reported with the same exception.
        if (crmTaskBeingReordered is null)
        {
            throw new InvalidOperationException($"Cannot change order of selected CRM task. ID: '{crmTaskId}'.");
        }

        // Select all active tasks in the same mission & department

        List<CrmTask> activeCrmTasksInDepartment = await this.crmTaskRepository.GetAll()
            .Where(t => t.Id != crmTaskBeingReordered.Id)
            .Where(t => t.MissionId == crmTaskBeingReordered.MissionId)
            .Where(t => t.DepartmentStationId == crmTaskBeingReordered.DepartmentStationId)
            .Where(t => t.Messages.Any(m => CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status)))
            .ToListAsync();

        // The peers exclude the target, so its old slot drops out and the gap closes during
        // renumbering.
        List<CrmTask> highPriorityTasks = activeCrmTasksInDepartment
            .Where(t => t.IsHighPriority)
            .OrderBy(t => t.CrmOrder)
            .ToList();

        List<CrmTask> lowPriorityTasks = activeCrmTasksInDepartment
            .Where(t => !t.IsHighPriority)
            .OrderBy(t => t.CrmOrder)
            .ToList();

        // Insert the task being reordered into a proper place

        if (isHighPriority)
        {
            // The order is 1-based, so order 2 inserts at index 1. An order beyond the end, or
            // null, appends: with three high-priority peers, order 5 lands at index 3.
            if (order > highPriorityTasks.Count || order == null)
            {
                highPriorityTasks.Insert(highPriorityTasks.Count, crmTaskBeingReordered);
            }
            else
            {
                highPriorityTasks.Insert(order.Value - 1, crmTaskBeingReordered);
            }
        }
        else
        {
            // Low-priority orders have no upper limit in validation, so any large value simply
            // appends.
            if (order > lowPriorityTasks.Count || order == null)
            {
                lowPriorityTasks.Insert(lowPriorityTasks.Count, crmTaskBeingReordered);
            }
            else
            {
                lowPriorityTasks.Insert(order.Value - 1, crmTaskBeingReordered);
            }
        }

        // Move tasks if there are too many high priority ones

        List<CrmTask> excessiveHighPriorityMessages = highPriorityTasks
            .Skip(MaxOrderValueForHighPriorityTasks)
            .ToList();
        // Example: five high-priority peers A–E and target X at order 2 give A, X, B, C, D, E. E
        // becomes overflow and moves to the low-priority queue, where it is demoted and renumbered
        // to 1.
        highPriorityTasks = highPriorityTasks.Take(MaxOrderValueForHighPriorityTasks).ToList();

        // Reversing before inserting each item at index 0 keeps overflow order: [E, F] becomes [F,
        // E], F goes in first, then E in front of it, giving E, F and then the former low-priority
        // tasks.
        excessiveHighPriorityMessages.Reverse();
        excessiveHighPriorityMessages.ForEach(g => lowPriorityTasks.Insert(0, g));

        // Update both the collections

        for (int i = 0; i < highPriorityTasks.Count; i++)
        {
            CrmTask crmTask = highPriorityTasks[i];
            int newCrmOrder = i + 1;
            // Tasks already at this flag and position are skipped, so they are neither saved nor
            // reported for synchronization.
            if (crmTask.IsHighPriority && crmTask.CrmOrder == newCrmOrder)
            {
                continue;
            }

            crmTask.IsHighPriority = true;
            crmTask.CrmOrder = newCrmOrder;
            crmTask = synchronizationContext.ApplyTemplateIfNecessary(crmTask);
            await this.crmTaskRepository.UpdateAsync(crmTask);

            // Records the change using the task's DateModified as it stands after UpdateAsync.
            var msg = this.messageSynchronizationContextProvider.GetContext(true);
            msg.AddModificationInformation(
                crmTask.Id,
                crmTask.DateModified,
                typeof(CrmTask),
                crmTask.SiteId,
                crmTask.MissionId);
        }
        for (int i = 0; i < lowPriorityTasks.Count; i++)
        {
            CrmTask crmTask = lowPriorityTasks[i];
            int newCrmOrder = i + 1;
            // Same rule as the high-priority loop: unchanged low-priority tasks are not saved or
            // reported.
            if (!crmTask.IsHighPriority && crmTask.CrmOrder == newCrmOrder)
            {
                continue;
            }

            crmTask.IsHighPriority = false;
            crmTask.CrmOrder = newCrmOrder;
            crmTask = synchronizationContext.ApplyTemplateIfNecessary(crmTask);
            await this.crmTaskRepository.UpdateAsync(crmTask);

            var msg = this.messageSynchronizationContextProvider.GetContext(true);
            msg.AddModificationInformation(
                crmTask.Id,
                crmTask.DateModified,
                typeof(CrmTask),
                crmTask.SiteId,
                crmTask.MissionId);
        }

        // Commits only after both queues are renumbered; an exception in either loop leaves the
        // transaction uncommitted when it is disposed.
        await transactionScope.CommitAsync();

        // Returns the target entity, whose flag and order were set in the loops above if they
        // changed.
        return crmTaskBeingReordered;
    }
}
