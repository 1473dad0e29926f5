/*
 * Builds mission-scoped synchronization events for each victim of one mission. CreateEvents loads
 * the mission's victims and emits two events per victim. The first is a create or edit event that
 * carries the victim itself. The second is an extended-information event that gathers the victim's
 * favourite-for-role entries, history, marker history and triage history from their own
 * repositories. Whether the first event is a create or an edit depends only on the victim's
 * creation date compared with dateFrom. Every event has the Mission_Victim category and the victim
 * id as its key.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;
public class MissionVictimsSynchronizationEventCreator : ISynchronizationMissionEventCreator
{
    private IRepository<Victim> victimRepository;
    private IRepository<VictimHistory> victimHistoryRepository;
    private IRepository<VictimMarkerHistory> victimMarkerHistoryRepository;
    private IRepository<VictimTriageHistory> victimTriageHistoryRepository;
    private IRepository<VictimFavouriteForRole> victimFavouriteForRoleRepository;
    public int Order => 7;
    public MissionVictimsSynchronizationEventCreator(
        IRepository<VictimHistory> victimHistoryRepository,
        IRepository<VictimMarkerHistory> victimMarkerHistoryRepository,
        IRepository<VictimTriageHistory> victimTriageHistoryRepository,
        IRepository<VictimFavouriteForRole> victimFavouriteForRoleRepository,
        IRepository<Victim> victimRepository
    )
    {
        this.victimHistoryRepository = victimHistoryRepository;
        this.victimMarkerHistoryRepository = victimMarkerHistoryRepository;
        this.victimTriageHistoryRepository = victimTriageHistoryRepository;
        this.victimFavouriteForRoleRepository = victimFavouriteForRoleRepository;
        this.victimRepository = victimRepository;
    }
    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
    {
        var events = new List<BaseMissionSynchronizationEvent>();
        // Only victims of the given mission are loaded, in one query. The string arguments name
        // related data that is requested along with each victim: Injuries, Parameters and
        // ExtendedProperties.Property.
        var victims = victimRepository.GetMany(v => v.MissionId == missionId, "Injuries", "Parameters", "ExtendedProperties.Property").ToList();
        foreach (var item in victims)
        {
            //create
            if (dateFrom == null || item.DateCreated > dateFrom)
            {
                events.AddRange(PrepareCreatedVictimEvents(item, missionId));
            }
            else //edit
            {
                events.AddRange(PrepareEditeddVictimEvents(item, missionId));
            }
        }
        return events;
    }
    /// <summary>
    /// Edit path: the victim goes out as an update contract with the Mission_Victim_Edit type,
    /// followed by the extended-information event, so the returned list always holds two events.
    /// </summary>
    private List<BaseMissionSynchronizationEvent> PrepareEditeddVictimEvents(Victim item, Guid missionId)
    {
        List<BaseMissionSynchronizationEvent> baseMissionSynchroizationEvents = new()
        {

            PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_Edit, missionId, new BaseSynchronizationUpdateContract<AddSingleVictimContract>(new AddSingleVictimContract(item), item.DateCreated), item.Id, item.SiteId),

        };
        // Four separate repository queries run for each victim. A mission with N victims therefore
        // costs 4N queries here, plus the single victim query in CreateEvents.
        AddEditSingleVictimExtendedInformationsContract victimExtendedInformation = new AddEditSingleVictimExtendedInformationsContract
        {
            VictimId = item.Id,
            FavouriteForRoles = victimFavouriteForRoleRepository.GetMany(v => v.VictimId == item.Id).ToList(),
            VictimHistory = victimHistoryRepository.GetMany(v => v.VictimId == item.Id).ToList(),
            VictimMarkerHistory = victimMarkerHistoryRepository.GetMany(v => v.VictimId == item.Id).ToList(),
            VictimTriageHistory = victimTriageHistoryRepository.GetMany(v => v.VictimId == item.Id).ToList(),
        };
        // The extended information is wrapped in a create contract even on the edit path. Both
        // contracts are dated with the victim's DateCreated, not the time of the change.
        var contract = new BaseSynchronizationCreateContract<AddEditSingleVictimExtendedInformationsContract>(victimExtendedInformation, item.DateCreated);
        baseMissionSynchroizationEvents.Add(PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_AddExtendedInformation, missionId, contract, item.Id, item.SiteId));
        return baseMissionSynchroizationEvents;
    }

    /// <summary>
    /// Create path: the same as the edit path, except that the first event uses
    /// Mission_Victim_Create and a create contract. A change to the extended-information block has
    /// to be made in both methods.
    /// </summary>
    private List<BaseMissionSynchronizationEvent> PrepareCreatedVictimEvents(Victim item, Guid missionId)
    {
        List<BaseMissionSynchronizationEvent> baseMissionSynchroizationEvents = new()
        {

            PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_Create, missionId, new BaseSynchronizationCreateContract<AddSingleVictimContract>(new AddSingleVictimContract(item), item.DateCreated), item.Id, item.SiteId),

        };
        AddEditSingleVictimExtendedInformationsContract victimExtendedInformation = new AddEditSingleVictimExtendedInformationsContract
        {
            VictimId = item.Id,
            FavouriteForRoles = victimFavouriteForRoleRepository.GetMany(v => v.VictimId == item.Id).ToList(),
            VictimHistory = victimHistoryRepository.GetMany(v => v.VictimId == item.Id).ToList(),
            VictimMarkerHistory = victimMarkerHistoryRepository.GetMany(v => v.VictimId == item.Id).ToList(),
            VictimTriageHistory = victimTriageHistoryRepository.GetMany(v => v.VictimId == item.Id).ToList(),
        };
        var contract = new BaseSynchronizationCreateContract<AddEditSingleVictimExtendedInformationsContract>(victimExtendedInformation, item.DateCreated);
        baseMissionSynchroizationEvents.Add(PrepareVictimMissionEvent(SynchronizationEventType.Mission_Victim_AddExtendedInformation, missionId, contract, item.Id, item.SiteId));
        return baseMissionSynchroizationEvents;
    }
    /// <summary>
    /// Fixes the category in one place. Every event from this creator is Mission_Victim, with the
    /// victim id as its key and the victim's own SiteId passed through.
    /// </summary>
    private BaseMissionSynchronizationEvent PrepareVictimMissionEvent(SynchronizationEventType eventType, Guid missionId, object contract, Guid key, Guid siteId)
    {
        return new BaseMissionSynchronizationEvent(eventType, SynchronizationEventCategory.Mission_Victim, missionId, contract, key, siteId);
    }
}
