/*
 * Turns a mission's CRM shift schedules into synchronization events. It loads the schedules with
 * their shift definitions and each definition's entries. When dateFrom is given, it keeps only
 * schedules modified at or after that time, then walks them in ascending DateModified order. For
 * each schedule it emits a schedule event and a roles event, then a shift event for each
 * definition, followed by an event for each of that definition's entries. Every event carries the
 * CrmShiftSchedule category and the schedule's own Id and SiteId, even when it describes a
 * definition or an entry.
 */
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Crm;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Contracts.Synchronization;

namespace Services.Synchronization.Creators;

public class MissionCrmShiftScheduleSynchronizationEventCreator : ISynchronizationMissionEventCreator
{
    private readonly IRepository<CrmShiftScheduleRole> crmShiftScheduleRoleRepository;
    private readonly IRepository<CrmShiftSchedule> crmShiftScheduleRepository;

    public MissionCrmShiftScheduleSynchronizationEventCreator(
        IRepository<CrmShiftScheduleRole> crmShiftScheduleRoleRepository,
        IRepository<CrmShiftSchedule> crmShiftScheduleRepository)
    {
        this.crmShiftScheduleRoleRepository = crmShiftScheduleRoleRepository;
        this.crmShiftScheduleRepository = crmShiftScheduleRepository;
    }

    public int Order => 10;

    public async Task<List<BaseMissionSynchronizationEvent>> CreateEvents(Guid missionId, DateTime? dateFrom, bool forExport = false)
    {
        // The query stays an IQueryable so the optional date filter below becomes part of the same
        // database query. ThenInclude loads the entries of each loaded definition.
        IQueryable<CrmShiftSchedule> schedules = crmShiftScheduleRepository.GetMany(a => a.MissionId == missionId)
            .Include(schedule => schedule.CrmShiftDefinitions)
            .ThenInclude(cr => cr.CrmShiftScheduleEntries);

        var events = new List<BaseMissionSynchronizationEvent>();

        // The filter checks only the schedule's own DateModified. A schedule modified before
        // dateFrom is dropped along with all its definitions and entries, whatever their own dates
        // are. A null dateFrom keeps every schedule.
        if (dateFrom.HasValue)
            schedules = schedules.Where(a => a.DateModified >= dateFrom.Value);

        foreach (var item in await schedules.OrderBy(a => a.DateModified).ToListAsync())
        {
            // Roles are not part of the Include chain, so each schedule runs one extra query here.
            var scheduleRoles = await crmShiftScheduleRoleRepository.GetMany(x => x.CrmShiftScheduleId == item.Id)
                .ToListAsync();

            // This payload is a bare CrmShiftScheduleDto rather than a create contract. The
            // entity's DepartmentId is sent as DepartmentStationId.
            var crmEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Crm_AddShiftScheduleEntry,
                SynchronizationEventCategory.CrmShiftSchedule, missionId, new CrmShiftScheduleDto
                {
                    Id = item.Id,
                    MissionId = item.MissionId,
                    DepartmentStationId = item.DepartmentId
                }, item.Id, item.SiteId);
            events.Add(crmEvent);

            // Only each role's RoleId is kept, stored in the DTO's Id.
            var roles = new List<CrmShiftScheduleRoleDto>();
            foreach (var role in scheduleRoles)
            {
                roles.Add(new CrmShiftScheduleRoleDto
                {
                    Id = role.RoleId
                });
            }

            // The roles event is added even when the schedule has no roles, in which case it
            // carries an empty list.
            var rolesEvent = new BaseMissionSynchronizationEvent(SynchronizationEventType.Crm_UpdateRoles,
                SynchronizationEventCategory.CrmShiftSchedule, missionId, roles, item.Id, item.SiteId);

            events.Add(rolesEvent);

            foreach (var crmShift in item.CrmShiftDefinitions)
            {
                var dto = new CrmShiftDefinitionDto
                {
                    Id = crmShift.Id,
                    CrmShiftScheduleId = crmShift.CrmShiftScheduleId,
                    Name = crmShift.Name,
                    StartDate = crmShift.StartDate,
                    EndDate = crmShift.EndDate
                };
                // The definition's creation date becomes the timestamp of its contract.
                var syncContract = new BaseSynchronizationCreateContract<CrmShiftDefinitionDto>(dto,
                    crmShift.DateCreated);

                // The event's item id is the schedule id, not the definition id.
                events.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Crm_AddShift,
                    SynchronizationEventCategory.CrmShiftSchedule, missionId, syncContract, item.Id, item.SiteId));

                foreach (var scheduleEntry in crmShift.CrmShiftScheduleEntries)
                {
                    var entrydto = new CrmShiftScheduleEntryDto
                    {
                        Id = scheduleEntry.Id,
                        CrmShiftDefinitionId = scheduleEntry.CrmShiftDefinitionId,
                        RoleId = scheduleEntry.RoleId,
                        Info = scheduleEntry.Info,
                    };

                    var synccontract = new BaseSynchronizationCreateContract<CrmShiftScheduleEntryDto>(entrydto,
                        scheduleEntry.DateCreated);
                    // Entry events directly follow their definition's shift event, so each shift
                    // appears before its entries.
                    events.Add(new BaseMissionSynchronizationEvent(SynchronizationEventType.Crm_AddShiftScheduleEntry,
                        SynchronizationEventCategory.CrmShiftSchedule, missionId, synccontract, item.Id, item.SiteId));
                }
            }
        }

        return events;

    }
}
