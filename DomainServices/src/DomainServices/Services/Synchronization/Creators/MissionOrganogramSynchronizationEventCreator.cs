/*
 * Builds the synchronization events for the organogram areas of one mission, optionally limited to
 * areas created on or after a given date. Areas are loaded from the repository and Command areas
 * are placed ahead of all others. The combined list is passed through the injected sorter service
 * before events are built. Each area then yields a create event, an edit event, or a create
 * followed by a delete. Three static builders produce these events, and all of them share one
 * event category.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators;

internal class MissionOrganogramSynchronizationEventCreator : BaseMissionSynchronizationEventCreator, ISynchronizationMissionEventCreator
{
    private readonly IRepository<OrganogramArea> organogramAreaRepository;
    private readonly IItemsWithParentSorterService<OrganogramArea> itemsWithParentSorterService;

    public int Order => 3;

    public MissionOrganogramSynchronizationEventCreator(IItemsWithParentSorterService<OrganogramArea> itemsWithParentSorterService, IRepository<OrganogramArea> organogramAreaRepository, IRepository<User> usersRepository, IRepository<Role> rolesRepository,
        IRoleConfigurationManager roleConfigurationManager, IRepository<Mission> missionsRepository) : base(rolesRepository, usersRepository, missionsRepository, roleConfigurationManager)
    {
        this.itemsWithParentSorterService = itemsWithParentSorterService;
        this.organogramAreaRepository = organogramAreaRepository;
    }

    /// <summary>
    /// Public entry point that passes the mission and date straight to PrepareEvents, where all
    /// event selection happens.
    /// </summary>
    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
    {
        return await PrepareEvents(missionId, dateFrom);
    }

    private async Task<List<BaseMissionSynchronizationEvent>> PrepareEvents(Guid missionId, DateTime? dateFrom)
    {
        // The MissionId filter also means every loaded area has a non-null MissionId, which the
        // builders rely on when they call MissionId!.Value.
        IQueryable<OrganogramArea> organogramQuery = organogramAreaRepository.GetMany(a => a.MissionId == missionId);

        List<BaseMissionSynchronizationEvent> events = [];
        // With a date, only areas created at or after it are loaded; without one, every area of
        // the mission is loaded, deleted ones included, since DeleteDate is not filtered in the
        // query.
        if (dateFrom.HasValue)
            organogramQuery = organogramQuery.Where(a => a.DateCreated >= dateFrom.Value);

        List<OrganogramArea> organogramItems = await organogramQuery.ToListAsync();

        List<OrganogramArea> sortedOrganogramItems = [];
        // Command areas are appended first and all other types after them, so the list handed to
        // the sorter starts with Command areas in load order.
        sortedOrganogramItems.AddRange(organogramItems.Where(a => a.Type == global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum.Command));
        sortedOrganogramItems.AddRange(organogramItems.Where(a => a.Type != global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum.Command));
        
        sortedOrganogramItems = itemsWithParentSorterService.Sort(sortedOrganogramItems);

        foreach (OrganogramArea organogramArea in sortedOrganogramItems)
        {
            if (organogramArea.DeleteDate is null)
            {
                // The query used >= but this test uses >, so an area created exactly at dateFrom
                // becomes an edit. With dateFrom 10:00, an area created at 10:05 gives a create
                // event and one created at 10:00 gives an edit event. Without a date, every live
                // area gives a create.
                if (!dateFrom.HasValue || organogramArea.DateCreated > dateFrom)
                {
                    events.Add(PrepareCreatedOrganogramEvent(organogramArea));
                }
                else
                {
                    events.Add(PrepareEditedOrganogramEvent(organogramArea));
                }
            }
            else
            {
                // A deleted area still emits its create event first, so the list holds the create
                // and then the delete for the same area Id, in that order.
                events.Add(PrepareCreatedOrganogramEvent(organogramArea));
                events.Add(PrepareDeletedOrganogramEvent(organogramArea));
            }
        }

        return events;
    }

    /// <summary>
    /// Wraps the area's contract in a create contract stamped with DateModified, with IsInitialSync
    /// set to true as in the edit builder.
    /// </summary>
    private static BaseMissionSynchronizationEvent PrepareCreatedOrganogramEvent(OrganogramArea organogramArea)
    {
        var organogramItemContract = AddEditOrganogramStandardItemContract.FromEntity(organogramArea);
        organogramItemContract.IsInitialSync = true;
        
        BaseSynchronizationCreateContract<AddEditOrganogramStandardItemContract> contract = new(organogramItemContract, organogramArea.DateModified);
        return new BaseMissionSynchronizationEvent(global::Common.Enums.EntityEnums.SynchronizationEventType.Mission_Organogram_Create, global::Common.Enums.EntityEnums.SynchronizationEventCategory.Mission_Organogram,
            organogramArea.MissionId!.Value, contract, organogramArea.Id, organogramArea.SiteId);
    }

    /// <summary>
    /// Same payload as the create builder, but inside an update contract and tagged with the edit
    /// event type.
    /// </summary>
    private static BaseMissionSynchronizationEvent PrepareEditedOrganogramEvent(OrganogramArea organogramArea)
    {
        var organogramItemContract = AddEditOrganogramStandardItemContract.FromEntity(organogramArea);
        organogramItemContract.IsInitialSync = true;
        
        BaseSynchronizationUpdateContract<AddEditOrganogramStandardItemContract> contract = new(organogramItemContract, organogramArea.DateModified);
        return new BaseMissionSynchronizationEvent(global::Common.Enums.EntityEnums.SynchronizationEventType.Mission_Organogram_Edit, global::Common.Enums.EntityEnums.SynchronizationEventCategory.Mission_Organogram,
            organogramArea.MissionId!.Value, contract, organogramArea.Id, organogramArea.SiteId);
    }

    /// <summary>
    /// The delete contract carries only DateModified and no item data, so the area is identified
    /// only by the Id passed to the event.
    /// </summary>
    private static BaseMissionSynchronizationEvent PrepareDeletedOrganogramEvent(OrganogramArea organogramArea)
    {
        BaseSynchronizationDeleteContract contract = new(organogramArea.DateModified);
        return new BaseMissionSynchronizationEvent(global::Common.Enums.EntityEnums.SynchronizationEventType.Mission_Organogram_Delete, global::Common.Enums.EntityEnums.SynchronizationEventCategory.Mission_Organogram,
            organogramArea.MissionId!.Value, contract, organogramArea.Id, organogramArea.SiteId);
    }
}
