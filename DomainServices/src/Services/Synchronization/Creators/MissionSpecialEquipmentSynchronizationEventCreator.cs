/*
 * Produces Mission_SpecialEquipment_Add events for a mission's equipment rows that have no
 * DeleteDate. The equipment is queried by mission and, when dateFrom is given, limited to rows
 * modified at or after it. The rows are sorted by DateModified ascending, and PrepareEvent turns
 * each into an AddInitialMissionEquipmentContract. Each event is stamped with the row's
 * DateModified.
 */
using Common.Enums.EntityEnums;
using Contracts.Mission.MissionEquipment;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Services.Synchronization.Creators;

public class MissionSpecialEquipmentSynchronizationEventCreator : ISynchronizationMissionEventCreator
{
    private readonly IRepository<MissionEquipment> _missionEquipmentRepository;

    public MissionSpecialEquipmentSynchronizationEventCreator(IRepository<MissionEquipment> missionEquipmentRepository)
    {
        _missionEquipmentRepository = missionEquipmentRepository;
    }

    /// <summary>
    /// Order 150 places this creator after creators with lower Order values, such as the simulation
    /// creator at 10.
    /// </summary>
    public int Order => 150;

    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
    {
        var meqs = _missionEquipmentRepository.GetMany(a => a.MissionId == missionId, nameof(MissionEquipment.MissionEquipmentResources));

        var events = new List<BaseMissionSynchronizationEvent>();

        // Unlike the simulation creator, the cutoff is checked against DateModified, so a row
        // edited after dateFrom is re-emitted even if it was created earlier.
        if (dateFrom.HasValue)
            meqs = meqs.Where(a => a.DateModified >= dateFrom.Value);

        var result = await meqs.OrderBy(a => a.DateModified).ToListAsync();

        foreach (var item in result)
        {
            // Rows with a DeleteDate are loaded but skipped, so soft-deleted equipment yields no
            // event.
            if (!item.DeleteDate.HasValue)
            {
                events.Add(PrepareEvent(item, item.MissionId));
            }
        }

        return events;
    }

    private BaseMissionSynchronizationEvent PrepareEvent(MissionEquipment item, Guid missionId)
    {
        // Resources are flattened into tuples of resource row Id, MissionResourceId and
        // IsSelected. A null collection becomes an empty list, so the contract never holds null
        // resources.
        var syncItem = new AddInitialMissionEquipmentContract()
        {
            Id = item.Id,
            MissionId = missionId,
            Requested = item.Requested,
            Supplied = item.Supplied,
            EquipmentId = item.EquipmentId,
            MissionEquipmentResources = item.MissionEquipmentResources?
                .Select(s => new Tuple<Guid, Guid, bool>(s.Id, s.MissionResourceId, s.IsSelected))
                .ToList() ?? new List<Tuple<Guid, Guid, bool>>()
        };

        var contract = new BaseSynchronizationCreateContract<AddInitialMissionEquipmentContract>(syncItem, item.DateModified);
        return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_SpecialEquipment_Add, SynchronizationEventCategory.SpecialEquipment, missionId, contract, item.Id, item.SiteId);
    }
}
