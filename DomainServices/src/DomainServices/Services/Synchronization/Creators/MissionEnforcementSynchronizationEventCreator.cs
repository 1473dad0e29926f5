using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Enforcement;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Enforcement;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators;

internal class MissionEnforcementSynchronizationEventCreator : BaseMissionSynchronizationEventCreator, ISynchronizationMissionEventCreator
{
    private readonly IRepository<EnforcementContact> enforcementContactRepository;
    private readonly IRepository<EnforcementTask> enforcementTaskRepository;
    private readonly IItemsWithParentSorterService<OrganogramArea> itemsWithParentSorterService;

    /// <summary>
    /// This is the position of this creator among the mission event creators.
    /// </summary>
    public int Order => 8;

    public MissionEnforcementSynchronizationEventCreator(IRepository<EnforcementTask> enforcementTaskRepository,
        IRepository<EnforcementContact> enforcementContactRepository,
        IItemsWithParentSorterService<OrganogramArea> itemsWithParentSorterService,
        IRepository<OrganogramArea> organogramAreaRepository,
        IRepository<User> usersRepository,
        IRepository<Role> rolesRepository,
        IRoleConfigurationManager roleConfigurationManager,
        IRepository<Mission> missionsRepository) : base(rolesRepository, usersRepository, missionsRepository,
        roleConfigurationManager)
    {
        this.enforcementTaskRepository = enforcementTaskRepository;
        this.itemsWithParentSorterService = itemsWithParentSorterService;
        this.enforcementContactRepository = enforcementContactRepository;
    }

    /// <summary>
    /// The forExport flag does not change the result; the events depend only on missionId and
    /// dateFrom.
    /// </summary>
    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom,
        bool forExport = false)
    {
        return await PrepareEvents(missionId, dateFrom);
    }

    private async Task<List<BaseMissionSynchronizationEvent>> PrepareEvents(Guid missionId, DateTime? dateFrom)
    {
        // Contacts are loaded and added first, so in the returned list every contact event comes
        // before every task event.
        var enforcementContactQuery = enforcementContactRepository.GetMany(a => a.MissionId == missionId);
        var events = new List<BaseMissionSynchronizationEvent>();
        if (dateFrom.HasValue)
            enforcementContactQuery = enforcementContactQuery.Where(a =>
                a.DateCreated >= dateFrom.Value || a.DateModified >= dateFrom.Value);
        var items2 = await enforcementContactQuery.ToListAsync();
        foreach (var item in items2)
        {
            // The query keeps records created or modified at or after dateFrom; a record created
            // after dateFrom is a "created" event and any other loaded record is "changed". For
            // example, with dateFrom 10:00, a record created at 10:00 is changed, one at 10:01 is
            // created, and one at 09:59 is loaded as changed only if modified at or after 10:00.
            if (!dateFrom.HasValue || item.DateCreated > dateFrom)
                events.Add(PrepareCreatedEnforcementContactEvent(item));
            else
                events.Add(PrepareEditedEnforcementContactEvent(item));
        }

        // Tasks carry no mission id of their own, so the filter goes through OrganogramArea, which
        // is also included in the load.
        var enforcementTaskQuery =
            enforcementTaskRepository.GetMany(a => a.OrganogramArea.MissionId == missionId,
                new[] { nameof(EnforcementTask.OrganogramArea) });
        if (dateFrom.HasValue)
            enforcementTaskQuery = enforcementTaskQuery.Where(a =>
                a.DateCreated >= dateFrom.Value || a.DateModified >= dateFrom.Value);
        var items3 = await enforcementTaskQuery.ToListAsync();
        foreach (var item in items3)
        {
            // This uses the same rule as contacts: with no dateFrom every task is "created", and
            // otherwise a task created at or before dateFrom is "changed".
            if (!dateFrom.HasValue || item.DateCreated > dateFrom)
                events.Add(PrepareCreatedEnforcementTaskEvent(item, missionId));
            else
                events.Add(PrepareEditedEnforcementTaskEvent(item, missionId));
        }

        return events;
    }

    /// <summary>
    /// This builds the same payload as the created variant in the update contract the receiver
    /// reads, stamped with DateModified.
    /// </summary>
    private BaseMissionSynchronizationEvent PrepareEditedEnforcementTaskEvent(EnforcementTask item,
        Guid missionId)
    {
        var contract =
            new BaseSynchronizationUpdateContract<EnforcementTaskSynchronizationContract>(
                new EnforcementTaskSynchronizationContract(item.OrganogramAreaId,
                    AddEnforcementTaskContract.FromEntity(item)), item.DateModified);
        // The mission id is the caller's, not read from the task, and the task's SiteId travels
        // with the event.
        return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Enforcement_UpdateEnforcementTask,
            SynchronizationEventCategory.Mission, missionId, contract, item.Id, item.SiteId);
    }

    private BaseMissionSynchronizationEvent PrepareCreatedEnforcementTaskEvent(EnforcementTask item,
        Guid missionId)
    {
        var contract =
            new BaseSynchronizationCreateContract<EnforcementTaskSynchronizationContract>(
                new EnforcementTaskSynchronizationContract(item.OrganogramAreaId,
                    AddEnforcementTaskContract.FromEntity(item)), item.DateCreated);
        return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Enforcement_AddEnforcementTask,
            SynchronizationEventCategory.Mission, missionId, contract, item.Id, item.SiteId);
    }

    /// <summary>
    /// The contract is stamped with DateModified, unlike created task events, which use DateCreated.
    /// </summary>
    private static BaseMissionSynchronizationEvent PrepareCreatedEnforcementContactEvent(
        EnforcementContact organogramArea)
    {
        var values = AddEnforcementContactContract.FromEntity(organogramArea);
        var contract =
            new BaseSynchronizationCreateContract<AddEnforcementContactContract>(values,
                organogramArea.DateModified);
        // The mission id comes from the contact itself, which the query has already limited to the
        // requested mission.
        return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Enforcement_AddContact,
            SynchronizationEventCategory.Mission, organogramArea.MissionId, contract, organogramArea.Id,
            organogramArea.SiteId);
    }

    /// <summary>
    /// This differs from the created variant in the event type and in the update contract, which
    /// carries DateModified as the receiver reads it.
    /// </summary>
    private static BaseMissionSynchronizationEvent PrepareEditedEnforcementContactEvent(
        EnforcementContact organogramArea)
    {
        var values = AddEnforcementContactContract.FromEntity(organogramArea);
        var contract =
            new BaseSynchronizationUpdateContract<AddEnforcementContactContract>(values,
                organogramArea.DateModified);
        return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Enforcement_UpdateContact,
            SynchronizationEventCategory.Mission, organogramArea.MissionId, contract, organogramArea.Id,
            organogramArea.SiteId);
    }
}
