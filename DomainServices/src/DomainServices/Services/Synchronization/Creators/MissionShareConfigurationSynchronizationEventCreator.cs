/*
 * Builds at most one sharing-settings event for a mission by folding all of its share
 * configuration rows into one form contract. The rows are loaded through the sync repository view
 * of the injected repository, and each row that has a department station adds one department
 * value. The site of the last row read becomes the event's site, and a mission with no rows yields
 * an empty list.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Synchronization.Creators;

public class MissionShareConfigurationSynchronizationEventCreator : ISynchronizationMissionEventCreator
{
    private readonly IRepository<MissionShareConfiguration> repository;
    public int Order => (int)DomainModel.Enums.SynchronizationCreatorOrderEnum.Mission;

    public MissionShareConfigurationSynchronizationEventCreator(
        IRepository<MissionShareConfiguration> repository)
    {
        this.repository = repository;
    }

    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
    {
        var events = new List<BaseMissionSynchronizationEvent>();
        // The injected repository is cast to the sync interface, so an instance that does not
        // implement it throws InvalidCastException here.
        var shares = await ((ISyncRepository<MissionShareConfiguration>)repository).GetMany(s => s.MissionId == missionId)
            .ToListAsync();
        Guid? siteId = default;

        MissionShareFormInputContract contract = new()
        {
            DepartmentValues = new List<MissionShareDepartmentValueContract>(),
            MissionId = missionId,
        };

        foreach (var x in shares)
        {
            // Overwritten on every row, so the site comes from the last row in query order,
            // including rows that have no department station.
            siteId = x.SiteId;
            if (x.DepartmentStationId.HasValue)
                contract.DepartmentValues.Add(new()
                {
                    DepartmentStationId = x.DepartmentStationId.Value,
                    HasFullAccess = x.HasFullAccess,
                    OrganogramAreaId = x.OrganogramAreaId,
                });
        }

        if (siteId.HasValue)
        {
            events.Add(new BaseMissionSynchronizationEvent(
                SynchronizationEventType.Mission_Update_Sharing_Settings,
                SynchronizationEventCategory.Mission,
                missionId,
                contract,
                missionId,
                siteId.Value));
        }
        return events;
    }
}
