/*
 * Produces the creation event for one mission, carrying the initial mission contract built from
 * the mission row with its organogram areas, district and enforcement information loaded. An
 * incremental run passes dateFrom and gets no event when the mission was not modified since then.
 * An export run rewrites the contract's mission type and external year. The role, user and mission
 * repositories and the role configuration manager go to the base class.
 */
using static Common.Consts;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Security.Roles;
using Framework.DataAccess.DataContext.Repositories;
using Entitites;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators;

public class MissionSynchronizationEventCreator : BaseMissionSynchronizationEventCreator, ISynchronizationMissionEventCreator
{
    private readonly IRepository<Mission> missionsRepository;
    private readonly IRepository<MissionEquipment> missionEquipmentRepository;

    public int Order => (int)DomainModel.Enums.SynchronizationCreatorOrderEnum.Mission;
    public SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission;
    public SynchronizationEventType EventTypeWhenCreate => SynchronizationEventType.Mission_Create;

    public MissionSynchronizationEventCreator(
        IRepository<MissionEquipment> missionEquipmentRepository,
        IRepository<Mission> missionsRepository,
        IRepository<User> usersRepository,
        IRepository<Role> rolesRepository,
        IRoleConfigurationManager roleConfigurationManager) : base(rolesRepository, usersRepository, missionsRepository, roleConfigurationManager)
    {
        this.missionEquipmentRepository = missionEquipmentRepository;
        this.missionsRepository = missionsRepository;
    }

    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
    {
        var eventsList = new List<BaseMissionSynchronizationEvent>();
        // FirstAsync throws when no mission has this id, so callers must pass an existing mission.
        Mission missionEntity = await missionsRepository
            .GetMany(m => m.Id == missionId, nameof(Mission.OrganogramAreas), nameof(Mission.District))
            .Include(m => m.MissionEnforcementInformation)
            .FirstAsync();

        if (dateFrom.HasValue)
        {
            // Equal timestamps count as modified: a mission changed exactly at dateFrom still
            // yields an event.
            if (missionEntity.DateModified < dateFrom.Value)
            {
                return eventsList;
            }
        }

        var contract = global::Dto.Missions.AddEditIntialMissionContract.FromEntity(missionEntity);
        if (forExport)
        {
            // Exported contracts are always sent as standard missions, and their external year is
            // copied from the mission's own year.
            contract.MissionType = MissionTypeEnum.Standard;
            contract.ExternalYear = contract.YearId;
        }

        eventsList.Add(new BaseMissionSynchronizationEvent(
            EventTypeWhenCreate,
            EventCategory,
            missionEntity.Id,
            contract,
            missionEntity.Id,
            missionEntity.SiteId));

        return eventsList;
    }
}
