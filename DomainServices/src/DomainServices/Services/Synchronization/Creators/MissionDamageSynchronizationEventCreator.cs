/*
 * Turns the damages of one mission into create, edit or delete synchronization events.
 * CreateEvents finds damages through their area's mission and, when a date is given, keeps only
 * those modified since then. It sorts them by modification date and sends each one to one of three
 * static builders. Create and edit events carry the same contract built from the damage, while a
 * delete event carries only the deletion date.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Mission.Damages;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators
{
    /// <summary>
    /// Builds added, edited or deleted events for damages of one mission, found through the mission of their
    /// area.
    /// </summary>
    public class MissionDamageSynchronizationEventCreator : ISynchronizationMissionEventCreator
    {
        /// <summary>
        /// Damage source, queried together with its Area so that the area's mission id can be read
        /// after loading.
        /// </summary>
        private readonly IRepository<Damage> damagesRepository;

        public int Order => (int)SynchronizationCreatorOrderEnum.Damage;

        public MissionDamageSynchronizationEventCreator(IRepository<Damage> damagesRepository)
        {
            this.damagesRepository = damagesRepository;
        }

        public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
        {
            // Including "Area" loads the related area, which the loop reads for MissionId. The
            // filter on Area.MissionId also makes that nullable id non-null for every loaded
            // damage.
            var damages = damagesRepository.GetMany(a => a.Area.MissionId == missionId, new[] { "Area" });

            var events = new List<BaseMissionSynchronizationEvent>();

            if (dateFrom.HasValue)
                damages = damages.Where(a => a.DateModified >= dateFrom.Value);

            // Ascending modification order means the events come out in the sequence in which the
            // damages last changed.
            foreach (var damage in await damages.OrderBy(a => a.DateModified).ToListAsync())
            {
                // Soft-deleted damages, those with a DeleteDate, produce a delete event on an incremental sync only.
                if (damage.DeleteDate == null)
                {
                    // With dateFrom at 10:00, a live damage created at 10:30 gives a create event,
                    // and one created at 08:00 and modified at 12:00 gives an edit event. A
                    // creation at exactly 10:00 counts as an edit.
                    if (dateFrom == null || damage.DateCreated > dateFrom)
                    {
                        events.Add(PrepareCreatedDamageEvent(damage, damage.Area.MissionId.Value));
                    }
                    else
                    {
                        events.Add(PrepareEditedDamageEvent(damage, damage.Area.MissionId.Value));
                    }
                }
                else if (dateFrom.HasValue)
                {
                    events.Add(PrepareDeletedOrganogramEvent(damage, damage.Area.MissionId.Value));
                }
            }

            return events;
        }

        private static BaseMissionSynchronizationEvent PrepareCreatedDamageEvent(Damage damage, Guid missionId)
        {
            // SymbolId is nullable on the entity, and .Value throws InvalidOperationException for
            // a damage without a symbol, so every synced live damage must have one.
            var damageContract = new AddDamageContract()
            {
                Count = damage.Count,
                Id = damage.Id,
                MapAddress = damage.MapAddress,
                MapLatitude = damage.MapLatitude,
                MapLongitude = damage.MapLongitude,
                OrganogramAreaId = damage.AreaId,
                SymbolId = damage.SymbolId.Value,
            };

            var syncContract = new BaseSynchronizationCreateContract<AddDamageContract>(damageContract, damage.DateModified);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Damage_Create, SynchronizationEventCategory.Mission_Damage, missionId, syncContract, damage.Id, damage.SiteId);
        }

        private static BaseMissionSynchronizationEvent PrepareEditedDamageEvent(Damage damage, Guid missionId)
        {
            var damageContract = new AddDamageContract()
            {
                Count = damage.Count,
                Id = damage.Id,
                MapAddress = damage.MapAddress,
                MapLatitude = damage.MapLatitude,
                MapLongitude = damage.MapLongitude,
                OrganogramAreaId = damage.AreaId,
                SymbolId = damage.SymbolId.Value
            };

            // This is the same contract as the create event; only the update wrapper and the edit
            // event type differ.
            var syncContract = new BaseSynchronizationUpdateContract<AddDamageContract>(damageContract, damage.DateModified);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Damage_Edit, SynchronizationEventCategory.Mission_Damage, missionId, syncContract, damage.Id, damage.SiteId);
        }

        /// <summary>
        /// A delete event carries only the deletion date; the id and site identify the damage to
        /// remove.
        /// </summary>
        private static BaseMissionSynchronizationEvent PrepareDeletedOrganogramEvent(Damage damage, Guid missionId)
        {
            // DeleteDate.Value cannot throw here, because this builder is only called from the
            // branch where DeleteDate is set.
            var syncContract = new BaseSynchronizationDeleteContract(damage.DeleteDate.Value);

            return new BaseMissionSynchronizationEvent(SynchronizationEventType.Mission_Damage_Delete, SynchronizationEventCategory.Mission_Damage, missionId, syncContract, damage.Id, damage.SiteId);
        }
    }
}
