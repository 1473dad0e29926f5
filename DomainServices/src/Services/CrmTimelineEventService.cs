/*
 * Reads, creates, updates, deletes and reorders the CRM timeline events of a mission, along with
 * the CRM tasks attached to them. Add, Update and Delete each save through the repositories, then
 * publish a synchronization message through the synchronization subservice, then raise a change
 * notification. Reads project events and tasks into DTOs, with a task status computed by the task
 * status subservice from its messages' statuses. Tasks shown on the timeline but linked to no
 * event are returned as single-task pseudo events. Reordering of events or tasks goes through one
 * generic helper that renumbers items around a target position.
 */
using Common.Enums.EntityEnums;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Interfaces;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Mission;
using Microsoft.EntityFrameworkCore;
using DomainModel.Entitites.Crm;
using DomainServices.Services.MissionServices;

namespace Services;

/// <inheritdoc cref="ICrmTimelineEventService"/>
public class CrmTimelineEventService : ICrmTimelineEventService
{
    private readonly IRepository<CrmTask> _crmTaskRepository;
    private readonly IRepository<CrmTimelineEvent> _timelineEventRepository;
    private readonly ICrmChangedNotifier _crmChangedNotifier;
    private readonly ICrmTimelineEventSynchronizationSubservice _crmTimelineEventSynchronizationSubservice;
    private readonly IUserSessionManager _sessionManager;
    /// <summary>
    /// Used in every task projection to turn the statuses of a task's messages into one processing
    /// status.
    /// </summary>
    private readonly ICrmTaskStatusSubservice _crmTaskStatusSubservice;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="crmTaskRepository"></param>
    /// <param name="timelineEventRepository"></param>
    /// <param name="crmChangedNotifier"></param>
    /// <param name="crmTimelineEventSynchronizationSubservice"></param>
    /// <param name="userSessionManager"></param>
    /// <param name="crmTaskStatusSubservice"></param>
    public CrmTimelineEventService(IRepository<CrmTask> crmTaskRepository,
        IRepository<CrmTimelineEvent> timelineEventRepository,
        ICrmChangedNotifier crmChangedNotifier,
        ICrmTimelineEventSynchronizationSubservice crmTimelineEventSynchronizationSubservice,
        IUserSessionManager userSessionManager,
        ICrmTaskStatusSubservice crmTaskStatusSubservice)
    {
        _crmTaskRepository = crmTaskRepository;
        _timelineEventRepository = timelineEventRepository;
        _crmChangedNotifier = crmChangedNotifier;
        _crmTimelineEventSynchronizationSubservice = crmTimelineEventSynchronizationSubservice;
        _sessionManager = userSessionManager;
        _crmTaskStatusSubservice = crmTaskStatusSubservice;
    }
    
    /// <inheritdoc />
    public async Task<List<GetCrmTimeLineEventDto>> GetList(Guid missionId)
    {
        // Event tasks are kept only when at least one message is Sent or in
        // CrmTaskStatusSubservice.ActiveMessageStatuses. A task whose messages are all in other
        // statuses disappears from its event. Message, AlarmAt and CompletedAt come from the first
        // message without a null-conditional, because this projection is part of the query
        // expression.
        var data = await _timelineEventRepository.GetAll()
            .Where(q => q.MissionId == missionId)
            .Select(q => new GetCrmTimeLineEventDto()
            {
                Id = q.Id,
                Name = q.Name,
                Description = q.Description,
                StartDate = q.StartDate,
                EndDate = q.EndDate,
                DepartmentId = q.CreatorDepartmentId,
                EventOrder = q.EventOrder,
                Tasks = q.Tasks
                    .Where(task => task.Messages.Any(m => m.Status == MessageStatusEnum.Sent || CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status)))
                    .Select(task => new GetCrmTaskResultContract()
                    {
                        CrmTaskId = task.Id,
                        Order = task.CrmOrder,
                        DepartmentId = task.DepartmentStationId,
                        IsHighPriority = task.IsHighPriority,
                        Priority = new(task.CrmPriority),
                        Receivers = task.Messages.Select(x => new GetCrmTaskReceiverResultContract()
                        {
                            MessageNumber = x.GlobalNumber ?? x.LocalNumber,
                            Status = new((MessageProcessingStatusEnum)x.Status),
                            RoleId = x.Receiver.RoleId,
                            DepartmentId = x.Receiver.DepartmentStationId,
                            Text = x.Receiver.Text
                        }).ToList(),
                        Message = task.Messages.FirstOrDefault().Text,
                        AlarmAt = task.Messages.FirstOrDefault().DateReminder,
                        CompletedAt = task.Messages.FirstOrDefault().DateCompleted,
                        IsShownOnTimeline = task.IsShownOnTimeline,
                        CrmTimelineEventId = task.CrmTimelineEventId,
                        Status = new(_crmTaskStatusSubservice.CalculateTaskProcessingStatus(task.Messages.Select(m => m.Status))),
                        EventOrder = task.EventOrder
                    })
                    .OrderBy(task => task.EventOrder)
                    .ToList()
            }).OrderBy(q => q.EventOrder)
            .ToListAsync();

        var dtos = new List<GetCrmTimeLineEventDto>();

        // Unlike event tasks above, these unlinked timeline tasks get no message-status filter.
        // They are ordered by their own EventOrder.
        var crmTasksWithoutEvents = await _crmTaskRepository.GetAll()
            .Where(q => q.MissionId == missionId && q.IsShownOnTimeline && q.CrmTimelineEventId == null)
            .Select(q => new GetCrmTaskResultContract()
            {
                CrmTaskId = q.Id,
                Order = q.CrmOrder,
                DepartmentId = q.DepartmentStationId,
                IsHighPriority = q.IsHighPriority,
                Priority = new(q.CrmPriority),
                Receivers = q.Messages.Select(x => new GetCrmTaskReceiverResultContract()
                {
                    MessageNumber = x.GlobalNumber ?? x.LocalNumber,
                    Status = new((MessageProcessingStatusEnum)x.Status),
                    RoleId = x.Receiver.RoleId,
                    DepartmentId = x.Receiver.DepartmentStationId,
                    Text = x.Receiver.Text
                }).ToList(),
                Message = q.Messages.FirstOrDefault().Text,
                AlarmAt = q.Messages.FirstOrDefault().DateReminder,
                CompletedAt = q.Messages.FirstOrDefault().DateCompleted,
                IsShownOnTimeline = q.IsShownOnTimeline,
                CrmTimelineEventId = q.CrmTimelineEventId,
                Status = new(_crmTaskStatusSubservice.CalculateTaskProcessingStatus(q.Messages.Select(m => m.Status))),
                EventOrder = q.EventOrder,
            })
            .OrderBy(task => task.EventOrder)
            .ToListAsync();

        var orphanCrmTasks = new List<GetCrmTimeLineEventDto>();

        // Each unlinked task gets a DTO with only Tasks set. Id, Name, dates and EventOrder stay
        // at their defaults, which marks it as a pseudo event.
        foreach (var task in crmTasksWithoutEvents)
        {
            var orphanCrmTask = new GetCrmTimeLineEventDto();
            orphanCrmTask.Tasks = new List<GetCrmTaskResultContract>(1) { task };
            orphanCrmTasks.Add(orphanCrmTask);
        }

        // Pseudo events come first in the result, followed by the real events in EventOrder order.
        dtos.AddRange(orphanCrmTasks);
        dtos.AddRange(data);

        // Returns an empty list when the mission has neither events nor unlinked timeline tasks.
        return dtos.Any() ? dtos : new List<GetCrmTimeLineEventDto>();
    }

    /// <inheritdoc />
    public async Task<GetCrmTimeLineEventDto> Add(Guid missionId, AddUpdateCrmTimelineEventDto dto)
    {
        // The session supplies the department stored as CreatorDepartmentId on the new event.
        var userSession = await _sessionManager.GetCurrentUserSession();

        // The new event goes after the current highest order, with a null order counted as 0. For
        // example, orders 1, 3 and null give max 3, so the new event gets 4. A mission with no
        // events gets 1.
        var events = _timelineEventRepository.GetMany(tl => tl.MissionId == missionId);
        var eventOrder = 0;
        if (events.Any())
            eventOrder = events.Max(tl => tl.EventOrder ?? 0);

        // A caller-supplied Id is kept. Otherwise a new Guid is generated. The same id is used for
        // the entity, the task links and the published message.
        var id = dto.Id ?? Guid.NewGuid();

        var entity = new CrmTimelineEvent
        {
            Id = id,
            MissionId = missionId,
            Name = dto.Name,
            Description = dto.Description,
            StartDate = dto.StartDate,
            EndDate = dto.EndDate,
            CreatorDepartmentId = userSession.DepartmentStationId,
            EventOrder = eventOrder + 1
        };

        var tasks = new List<CrmTask>();
        // Tasks are fetched by id and then sorted into the order of dto.TaskIds, since the query
        // result carries no such order. Ids with no matching task are skipped. Example: TaskIds
        // [B, A] gives B order 1 and A order 2, both linked to the new event.
        if (dto.TaskIds.Any())
        {
            tasks = await _crmTaskRepository.GetAll().Where(task => dto.TaskIds.Contains(task.Id)).ToListAsync();
            tasks = tasks.OrderBy(task => dto.TaskIds.IndexOf(task.Id)).ToList();

            for (int i = 0; i < tasks.Count; i++)
            {
                var task = tasks[i];
                task.CrmTimelineEventId = id;
                task.EventOrder = i + 1;
            }
        }

        // The event is added before the tasks that now point to its id are updated. When
        // dto.TaskIds is empty, the update receives an empty list.
        await _timelineEventRepository.AddAsync(entity);
        await _crmTaskRepository.UpdateRangeAsync(tasks);

        // The incoming dto is changed in place so the published message carries the mission id.
        dto.MissionId = missionId;
        // SiteId and DateCreated are read from the entity as they stand after AddAsync.
        await _crmTimelineEventSynchronizationSubservice.PublishCreateTimelineEvent(dto, id, missionId, entity.SiteId,
            entity.DateCreated);

        await _crmChangedNotifier.TimelineEventChaged(new CrmTimeLineEventChangedEvent
            { ActionType = ActionTypeEnum.Add, MissionId = missionId });

        // The result is built from the in-memory entities, so the first-message fields use
        // null-conditionals. IsShownOnTimeline and CrmTimelineEventId are not set here, unlike in
        // GetList.
        return new GetCrmTimeLineEventDto
        {
            Id = id,
            Name = entity.Name,
            Description = entity.Description,
            StartDate = entity.StartDate,
            EndDate = entity.EndDate,
            EventOrder = entity.EventOrder,
            Tasks = tasks.Select(p => new GetCrmTaskResultContract
            {
                CrmTaskId = p.Id,
                Order = p.CrmOrder,
                DepartmentId = p.DepartmentStationId,
                IsHighPriority = p.IsHighPriority,
                Priority = new(p.CrmPriority),
                Receivers = p.Messages.Select(x => new GetCrmTaskReceiverResultContract()
                {
                    MessageNumber = x.GlobalNumber ?? x.LocalNumber,
                    Status = new((MessageProcessingStatusEnum)x.Status),
                    RoleId = x.Receiver.RoleId,
                    DepartmentId = x.Receiver.DepartmentStationId,
                    Text = x.Receiver.Text
                }).ToList(),
                Message = p.Messages.FirstOrDefault()?.Text,
                AlarmAt = p.Messages.FirstOrDefault()?.DateReminder,
                CompletedAt = p.Messages.FirstOrDefault()?.DateCompleted,
                Status = new(_crmTaskStatusSubservice.CalculateTaskProcessingStatus(p.Messages.Select(m => m.Status))),
                EventOrder = p.EventOrder
            }).ToList()
        };
    }

    /// <inheritdoc />
    public async Task<GetCrmTimeLineEventDto> Update(Guid missionId, Guid timeLineEventId,
        AddUpdateCrmTimelineEventDto dto)
    {
        // Throws ArgumentException when the event does not exist. The missionId argument is not
        // used to find the event.
        var entity = await _timelineEventRepository.GetSingleByIdAsync(timeLineEventId);
        if (entity is null)
        {
            throw new ArgumentException($"timeline event with id {timeLineEventId} not found");
        }

        entity.Name = dto.Name;
        entity.Description = dto.Description;
        entity.StartDate = dto.StartDate;
        entity.EndDate = dto.EndDate;
        // The event order is taken from the dto as is. Other events of the mission are not
        // renumbered here.
        entity.EventOrder = dto.EventOrder;

        var tasks = new List<CrmTask>();
        // Only tasks already linked to this event are loaded, in their current order. Those absent
        // from dto.TaskIds are unlinked, and all of them are renumbered 1..n, unlinked ones
        // included. Example: A(1), B(2), C(3) with TaskIds [A, C] gives A linked/1, B null/2, C
        // linked/3. Ids in TaskIds that are not yet linked are not attached. If TaskIds is empty,
        // links stay as they were and the returned Tasks is empty.
        if (dto.TaskIds.Any())
        {
            tasks = await _crmTaskRepository.GetAll().Where(q => q.CrmTimelineEventId == entity.Id)
                .OrderBy(q => q.EventOrder).ToListAsync();

            for (int i = 0; i < tasks.Count; i++)
            {
                var task = tasks[i];
                task.CrmTimelineEventId = dto.TaskIds.Contains(task.Id) ? entity.Id : null;
                task.EventOrder = i + 1;
            }

            await _crmTaskRepository.UpdateRangeAsync(tasks);
        }

        // The event is saved after the task links, and DateModified is then read from it for the
        // published message.
        await _timelineEventRepository.UpdateAsync(entity);

        dto.MissionId = missionId;
        await _crmTimelineEventSynchronizationSubservice.PublishUpdateTimelineEvent(dto, timeLineEventId, missionId,
            entity.SiteId, entity.DateModified);

        await _crmChangedNotifier.TimelineEventChaged(new CrmTimeLineEventChangedEvent
            { ActionType = ActionTypeEnum.Update, MissionId = missionId });

        // The returned Tasks is the loaded list, so it also holds tasks that were just unlinked.
        return new GetCrmTimeLineEventDto
        {
            Id = entity.Id,
            Name = entity.Name,
            Description = entity.Description,
            StartDate = entity.StartDate,
            EndDate = entity.EndDate,
            EventOrder = entity.EventOrder,
            Tasks = tasks.Select(p => new GetCrmTaskResultContract
            {
                CrmTaskId = p.Id,
                Order = p.CrmOrder,
                DepartmentId = p.DepartmentStationId,
                IsHighPriority = p.IsHighPriority,
                Priority = new(p.CrmPriority),
                Receivers = p.Messages.Select(x => new GetCrmTaskReceiverResultContract()
                {
                    MessageNumber = x.GlobalNumber ?? x.LocalNumber,
                    Status = new((MessageProcessingStatusEnum)x.Status),
                    RoleId = x.Receiver.RoleId,
                    DepartmentId = x.Receiver.DepartmentStationId,
                    Text = x.Receiver.Text
                }).ToList(),
                Message = p.Messages.FirstOrDefault()?.Text,
                AlarmAt = p.Messages.FirstOrDefault()?.DateReminder,
                CompletedAt = p.Messages.FirstOrDefault()?.DateCompleted,
                Status = new(_crmTaskStatusSubservice.CalculateTaskProcessingStatus(p.Messages.Select(m => m.Status))),
                EventOrder = p.EventOrder
            }).ToList()
        };
    }

    /// <inheritdoc />
    public async Task<bool> Delete(Guid timeLineEventId)
    {
        // The Tasks navigation is loaded with the event so its tasks can be unlinked before
        // deletion.
        var entity = await _timelineEventRepository.GetSingleByIdAsync(timeLineEventId, nameof(CrmTimelineEvent.Tasks));
        if (entity is null)
        {
            throw new ArgumentException($"timeline event with id {timeLineEventId} not found");
        }

        // Linked tasks are kept, not deleted. With the link cleared, a task flagged
        // IsShownOnTimeline shows up again in GetList as a pseudo event.
        if (entity.Tasks.Any())
        {
            entity.Tasks.ForEach(task => task.CrmTimelineEventId = null);
        }

        // The tasks are saved unlinked before the event row is removed.
        await _crmTaskRepository.UpdateRangeAsync(entity.Tasks);
        await _timelineEventRepository.DeleteAsync(entity);

        // MissionId, SiteId and DateModified are read from the entity object after DeleteAsync.
        await _crmTimelineEventSynchronizationSubservice.PublishDeleteTimelineEvent(timeLineEventId, entity.MissionId,
            entity.SiteId, entity.DateModified);
        await _crmChangedNotifier.TimelineEventChaged(new CrmTimeLineEventChangedEvent
            { ActionType = ActionTypeEnum.Delete, MissionId = entity.MissionId });

        // Always true; a missing event ends in an exception instead.
        return true;
    }

    /// <inheritdoc />
    public async Task<bool> ChangeEventOrder(ChangeCrmTimelineEventOrderContract contract)
    {
        var isChanged = false;

        // Validate returns an error text, or null when the contract is acceptable.
        var validationResult = contract.Validate();
        if (validationResult is not null)
        {
            throw new ArgumentException(validationResult);
        }

        // The branch is chosen by which ids are present. Task plus event moves a task into or
        // within an event. Event only reorders the mission's events. Task only reorders the
        // mission's unlinked tasks.
        if (contract.CrmTaskId is not null && contract.CrmEventId is not null)
        {
            var timelineEvent =
                _timelineEventRepository.GetMany(tl => tl.MissionId == contract.MissionId).FirstOrDefault(tl =>
                    tl.Id == contract.CrmEventId);

            // This query is not run until CalculateEventOrders enumerates it, which happens after
            // the possible move below.
            var crmTasks = _crmTaskRepository.GetAll()
                .Where(task => task.CrmTimelineEventId == timelineEvent.Id)
                .OrderBy(task => task.EventOrder);

            // Since CrmEventId is non-null here, this is true when the source event differs from
            // the target, a null source included. The task is then relinked and given the
            // requested order.
            if (contract.SourceCrmEventId is not null && contract.SourceCrmEventId != contract.CrmEventId ||
                contract.SourceCrmEventId is null && contract.CrmEventId is not null)
            {
                var task = _crmTaskRepository.GetSingle(task => task.Id == contract.CrmTaskId);
                task.CrmTimelineEventId = contract.CrmEventId;
                task.EventOrder = contract.EventOrder;
                await _crmTaskRepository.UpdateAsync(task);
            }

            // The target task gets the requested order, and the other tasks of the event are
            // renumbered around it.
            var eventOrders = CalculateEventOrders(crmTasks, contract.EventOrder, contract.CrmTaskId.Value);

            // In this branch the result can be empty. Then nothing is saved, isChanged stays false
            // and no notification is sent.
            if (eventOrders.Any())
            {
                await _crmTaskRepository.UpdateRangeAsync(eventOrders);
                isChanged = true;
            }
        }
        else if (contract.CrmEventId is not null)
        {
            // Events are loaded into memory in their current order before being renumbered.
            var timelineEvents = await _timelineEventRepository.GetMany(tl => tl.MissionId == contract.MissionId)
                .OrderBy(tl => tl.EventOrder).ToListAsync();

            var eventOrders =
                CalculateEventOrders(timelineEvents, contract.EventOrder, contract.CrmEventId.Value);

            // Every event whose order changed is saved. isChanged is set even when the helper
            // returned no items.
            await _timelineEventRepository.UpdateRangeAsync(eventOrders);
            isChanged = true;
        }
        else if (contract.CrmTaskId is not null)
        {
            var task = _crmTaskRepository.GetSingle(task => task.Id == contract.CrmTaskId);

            // CrmEventId is always null in this branch, so a task linked to an event is simply
            // detached.
            if (task.CrmTimelineEventId is not null && contract.CrmEventId is null)
            {
                task.CrmTimelineEventId = default;
                await _crmTaskRepository.UpdateAsync(task);
            }

            // For a nullable Guid, default is null, so this selects the mission's unlinked tasks,
            // now including the detached one.
            var crmTasks = _crmTaskRepository.GetAll().Where(task => task.CrmTimelineEventId == default && task.MissionId == contract.MissionId)
                .OrderBy(task => task.EventOrder);

            var eventOrders = CalculateEventOrders(crmTasks, contract.EventOrder, contract.CrmTaskId.Value);

            await _crmTaskRepository.UpdateRangeAsync(eventOrders);
            isChanged = true;
        }

        // Only the first branch can leave isChanged false. A contract with neither id also returns
        // false without notifying.
        if (isChanged)
        {
            await _crmChangedNotifier.TimelineEventChaged(new CrmTimeLineEventChangedEvent
                { ActionType = ActionTypeEnum.Update, MissionId = contract.MissionId });
        }

        return isChanged;
    }

    /// <summary>
    /// Walks the items in their given order, assigning 1, 2, 3… while skipping the target slot, and
    /// puts the target item at targetEventOrder. It returns the target plus every item whose order
    /// changed. Example: A1, B2, C3, D4 with D moved to 2 returns B3, C4, D2, leaving A1, D2, B3,
    /// C4. Empty input returns an empty list.
    /// </summary>
    private IEnumerable<T> CalculateEventOrders<T>(IEnumerable<T> eventOrders, int targetEventOrder, Guid targetId) where T : IEventOrder
    {
        var result = new List<T>();

        if (eventOrders.Any())
        {
            // counter is the next order to hand to a non-target item.
            int counter = 1;
            foreach (var p in eventOrders)
            {
                // This reserves the target slot so no other item receives targetEventOrder. An
                // out-of-range target is never reached, and the target keeps it anyway.
                if (counter == targetEventOrder)
                {
                    counter++;
                }

                // The target does not advance counter. It is always returned, even if its order
                // was already correct.
                if (p.Id == targetId)
                {
                    p.EventOrder = targetEventOrder;
                    result.Add(p);
                    continue;
                }

                // Only items whose order actually changes are collected. Unchanged items still
                // take up their number.
                if (p.EventOrder != counter)
                {
                    p.EventOrder = counter;
                    result.Add(p);
                    counter++;
                }
                else
                {
                    counter++;
                    continue;
                }
            }
        }

        return result;
    }
}
