/*
 * Reads and edits a mission's shift schedule: its shift definitions, the entries that assign roles
 * to those shifts, the roles the schedule allows, and the personnel who can be placed on shifts.
 * GetShiftSchedule resolves which department schedules the current user sees and builds one DTO
 * from several separate queries. Each write method opens its own data context, checks that the
 * parent or target row exists, saves, and then signals the change twice: once through the
 * in-process notifier and once as a synchronization event that carries the row's SiteId and a
 * timestamp. The class holds no state between calls other than its injected services.
 */
using DomainModel;
using DomainModel.Entitites.Crm;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Interfaces.Mission;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices;

public class CrmShiftScheduleService : ICrmShiftScheduleService
{
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    private readonly IUserSessionManager _userSessionManager;
    /// <summary>
    /// Receives one publish call per successful write, after the row has been saved, so each event
    /// describes persisted data.
    /// </summary>
    private readonly ICrmShiftScheduleSynchronizationService _crmShiftScheduleSynchronizationService;
    /// <summary>
    /// Raised after definition and entry changes; UpdateRoles and AddCRMSchedule do not raise it.
    /// </summary>
    private readonly ICrmChangedNotifier _crmChangedNotifier;
    private readonly IUsersDepartmentsSubservice _usersDepartmentsSubservice;

    public CrmShiftScheduleService(IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IUserSessionManager userSessionManager,
        ICrmShiftScheduleSynchronizationService crmShiftScheduleSynchronizationService,
        ICrmChangedNotifier crmChangedNotifier,
        IUsersDepartmentsSubservice usersDepartmentsSubservice
        )
    {
        _dataContextProvider = dataContextProvider;
        _userSessionManager = userSessionManager;
        _crmShiftScheduleSynchronizationService = crmShiftScheduleSynchronizationService;
        _crmChangedNotifier = crmChangedNotifier;
        _usersDepartmentsSubservice = usersDepartmentsSubservice;
    }


    /// <summary>
    /// Returns null when no schedule matches the chosen departments. When several schedules match,
    /// definitions and entries are collected across all of them, while the header fields, Roles,
    /// AvailableRoles and blocked ranges come only from the first schedule in the list.
    /// </summary>
    public async Task<CrmShiftScheduleDto> GetShiftSchedule(Guid missionId)
    {
        var session = await _userSessionManager.GetCurrentUserSession();
        bool isSysSp;

        if (session == null)
        {
            isSysSp = false;
        }
        else
        {
            // A user counts as having departments when this lookup returns at least one row, and
            // that flag selects where the department ids come from below.
            isSysSp = (await _usersDepartmentsSubservice.GetUserDepartmentsByUserId(session!.UserId)).Any();
        }

        // With departments, the ids are those of the schedules already created for the mission;
        // otherwise the user's own department ids are used, from a second call to the same lookup.
        var departments = isSysSp 
            ? await GetDepartmentIdsForMission(missionId)
            : (await _usersDepartmentsSubservice.GetUserDepartmentsByUserId(session!.UserId)).Select(n => n.Id).ToList();

        // Opened after GetDepartmentIdsForMission has disposed its own context, so the two never
        // overlap.
        await using var dbContext = _dataContextProvider.Get();

        var schedules = await dbContext.CrmShiftSchedules
            .Where(x => departments.Contains(x.DepartmentId))
            .ToListAsync();

        if (!schedules.Any())
        {
            return null;
        }

        var scheduleIds = schedules.Select(s => s.Id).ToList();

        var shiftDefinitions = await dbContext.CrmShiftDefinitions
            .Where(x => scheduleIds.Contains(x.CrmShiftScheduleId))
            .ToListAsync();

        // Role is included because both the sort and RoleName below read it, and entries whose
        // definition is not in the loaded set are excluded.
        var shiftScheduleEntries = await dbContext.CrmShiftScheduleEntries
            .Include(q => q.Role)
            .Where(x => shiftDefinitions.Select(s => s.Id).Contains(x.CrmShiftDefinitionId))
            .ToListAsync();

        // Every role linked to the first schedule's department station, whether or not the
        // schedule has enabled it; AvailableRoles below holds only the enabled subset.
        var roles = await dbContext.DepartmentStations
            .Where(n => n.Id == schedules[0].DepartmentId)
            .SelectMany(n => n.RoleDepartmentStations)
            .Select(n => n.Role)
            .Select(n => new CrmShiftScheduleRoleDto
            {
                Id = n.Id,
                Name = n.Name,
                Description = n.FullName
            })
            .ToListAsync();
        
        var shiftScheduleRoles = await dbContext.CrmShiftScheduleRoles
            .Where(x => x.CrmShiftScheduleId == schedules[0].Id)
            .ToListAsync();

        // Every user name in the table becomes a candidate in AvailablePersonels, without any
        // department filter.
        var names = await dbContext.User.Select(n => n.Name).ToListAsync();
            
        // Blocked-shift handlings are matched to the department through ContractId, and only four
        // columns are read because names are later matched against Info in memory.
        var blockedShiftScheduleEntries = await dbContext.ShiftPersonelHandlings
            .Where(n => n.ContractId == schedules[0].DepartmentId 
                        && n.ShiftPersonelTypeId == DomainModel.Entitites.ShiftPersonelType.AssignToBlockedShift.Guid)
            .Select(q => new { q.Id, q.EndDate, q.Info, q.StartDate })
            .ToListAsync();

        // A name is treated as blocked by a handling when Info ends with the name or contains the
        // name followed by ";;;". For example, Info "Ann;;;Bob" matches both "Ann" (by the
        // separator) and "Bob" (by the ending). Grouping by Id gives at most one date range per
        // handling, even if both tests hit.
        var allPersonel = names.Select(name => new CrmShiftPersonelDto
        {
            Name = name,
            BlockedDateRanges = blockedShiftScheduleEntries
                .Where(entry => entry.Info.EndsWith(name) || entry.Info.Contains($"{name};;;"))
                .GroupBy(entry => entry.Id)
                .Select(group => new CrmShiftPersonelBlockedDateRangeDto()
                {
                    EndDate = group.First().EndDate,
                    StartDate = group.First().StartDate,
                }).ToList()
        }).ToList();

        var result = new CrmShiftScheduleDto
        {
            Id = schedules[0].Id,
            DepartmentStationId = schedules[0].DepartmentId,
            MissionId = schedules[0].MissionId,
            ShiftDefinitions = shiftDefinitions
                .Select(x => new CrmShiftDefinitionDto
                {
                    Id = x.Id,
                    CrmShiftScheduleId = x.CrmShiftScheduleId,
                    Name = x.Name,
                    StartDate = x.StartDate,
                    EndDate = x.EndDate
                })
                .ToList(),
            ShiftScheduleEntries = shiftScheduleEntries
                .OrderBy(q => q.Role?.Name)
                .Select(x => new CrmShiftScheduleEntryDto
                {
                    Id = x.Id,
                    CrmShiftDefinitionId = x.CrmShiftDefinitionId,
                    RoleId = x.RoleId,
                    RoleName = x.Role?.Name ?? "",
                    Info = x.Info
                })
                .ToList(),
            AvailableRoles = shiftScheduleRoles
                .Select(n => new CrmShiftScheduleRoleDto
                {
                    Id = n.RoleId,
                    Name = n.Role?.Name ?? "??",
                    Description = n.Role?.FullName ?? $"{{{n.RoleId}}}"
                })
                .ToList(),
            Roles = roles,
            AvailablePersonels = allPersonel
        };

        return result;
    }

    /// <summary>
    /// Both Id and DepartmentStationId must be set, because .Value on an empty nullable throws
    /// InvalidOperationException. Unlike the other writes, this method neither notifies nor
    /// publishes an event.
    /// </summary>
    public async Task AddCRMSchedule(CrmShiftScheduleDto dto)
    {
        await using var dbContext = _dataContextProvider.Get();
        var schedule = new CrmShiftSchedule
        {
            Id = dto.Id.Value,
            MissionId = dto.MissionId,
            DepartmentId = dto.DepartmentStationId.Value
        };
        
        dbContext.CrmShiftSchedules.Add(schedule);
        
        await dbContext.SaveChangesAsync();
    }
    
    /// <summary>
    /// Throws ArgumentException when the target schedule does not exist, so no definition is added
    /// without a parent.
    /// </summary>
    public async Task<CrmShiftDefinitionDto> AddShiftDefinition(CrmShiftDefinitionDto shiftDefinition)
    {
        await using var dbContext = _dataContextProvider.Get();
        var schedule = await dbContext.CrmShiftSchedules
            .FirstOrDefaultAsync(x => x.Id == shiftDefinition.CrmShiftScheduleId);
                
        if (schedule == null)
        {
            throw new ArgumentException("Shift schedule not found");
        }

        var entity = new CrmShiftDefinition()
        {
            CrmShiftScheduleId = shiftDefinition.CrmShiftScheduleId,
            Name = shiftDefinition.Name,
            StartDate = shiftDefinition.StartDate,
            EndDate = shiftDefinition.EndDate
        };
        // An Id supplied by the caller is kept; otherwise the entity keeps whatever Id it was
        // created with.
        if (shiftDefinition.Id != null) entity.Id = shiftDefinition.Id.Value;
        dbContext.CrmShiftDefinitions.Add(entity);
        await dbContext.SaveChangesAsync();
        _crmChangedNotifier.ShiftScheduleChanged();

        var contract = new CrmShiftDefinitionDto()
        {
            Id = entity.Id,
            CrmShiftScheduleId = entity.CrmShiftScheduleId,
            Name = entity.Name,
            StartDate = entity.StartDate,
            EndDate = entity.EndDate
        };

        // Called after the save so the event carries the stored Id, SiteId and DateCreated.
        await _crmShiftScheduleSynchronizationService.PublishAddShiftEvent(
            contract,
            entity.Id,
            entity.SiteId, 
            entity.DateCreated);
        
        return contract;
    }

    /// <summary>
    /// Only Name, StartDate and EndDate change; CrmShiftScheduleId in the DTO is ignored, so a
    /// definition cannot be moved to another schedule here.
    /// </summary>
    public async Task<CrmShiftDefinitionDto> EditShiftDefinition(CrmShiftDefinitionDto shiftDefinition)
    {
        await using var dbContext = _dataContextProvider.Get();
        var entity = await dbContext.CrmShiftDefinitions.FirstOrDefaultAsync(x => x.Id == shiftDefinition.Id);

        if (entity == null)
        {
            throw new ArgumentException("Shift definition not found");
        }

        entity.Name = shiftDefinition.Name;
        entity.StartDate = shiftDefinition.StartDate;
        entity.EndDate = shiftDefinition.EndDate;

        await dbContext.SaveChangesAsync();
        _crmChangedNotifier.ShiftScheduleChanged();
        
        var contract = new CrmShiftDefinitionDto()
        {
            Id = entity.Id,
            CrmShiftScheduleId = entity.CrmShiftScheduleId,
            Name = entity.Name,
            StartDate = entity.StartDate,
            EndDate = entity.EndDate
        };
        
        // Uses DateModified as the event time, read from the entity after the save.
        await _crmShiftScheduleSynchronizationService.PublishEditShiftEvent(
            contract,
            entity.Id,
            entity.SiteId, 
            entity.DateModified);
        
        return contract;
    }

    /// <summary>
    /// The row is gone after the save, so the event carries only its Id and SiteId, with the
    /// current UTC time as the timestamp.
    /// </summary>
    public async Task DeleteShiftDefinition(Guid shiftDefinitionId)
    {
        await using var dbContext = _dataContextProvider.Get();
        var entity = await dbContext.CrmShiftDefinitions.FirstOrDefaultAsync(x => x.Id == shiftDefinitionId);

        if (entity == null)
        {
            throw new ArgumentException("Shift definition not found");
        }

        dbContext.CrmShiftDefinitions.Remove(entity);
        // Here the notifier runs before SaveChangesAsync, unlike the other write methods.
        _crmChangedNotifier.ShiftScheduleChanged();
        await dbContext.SaveChangesAsync();
        await _crmShiftScheduleSynchronizationService.PublishDeleteShiftEvent(
            entity.Id,
            entity.SiteId, 
            DateTime.UtcNow);
    }

    /// <summary>
    /// Throws ArgumentException when the parent definition does not exist, and keeps a
    /// caller-supplied Id the same way AddShiftDefinition does.
    /// </summary>
    public async Task<CrmShiftScheduleEntryDto> AddShiftScheduleEntry(CrmShiftScheduleEntryDto shiftScheduleEntry)
    {
        await using var dbContext = _dataContextProvider.Get();
        var definition = await dbContext.CrmShiftDefinitions
            .FirstOrDefaultAsync(x => x.Id == shiftScheduleEntry.CrmShiftDefinitionId);

        if (definition == null)
        {
            throw new ArgumentException("Shift definition not found");
        }

        var entity = new CrmShiftScheduleEntry 
        { 
            CrmShiftDefinitionId = shiftScheduleEntry.CrmShiftDefinitionId,
            RoleId = shiftScheduleEntry.RoleId, 
            Info = shiftScheduleEntry.Info 
        };
        
        if (shiftScheduleEntry.Id != null) entity.Id = shiftScheduleEntry.Id.Value;
        dbContext.CrmShiftScheduleEntries.Add(entity);
        await dbContext.SaveChangesAsync();
        _crmChangedNotifier.ShiftScheduleChanged();

        var contract = new CrmShiftScheduleEntryDto()
        {
            Id = entity.Id,
            CrmShiftDefinitionId = entity.CrmShiftDefinitionId,
            RoleId = entity.RoleId,
            Info = entity.Info
        };
        
        await _crmShiftScheduleSynchronizationService.PublishAddShiftScheduleEntryEvent(
            contract,
            entity.Id,
            entity.SiteId,
            entity.DateCreated);
        
        return contract;
    }

    /// <summary>
    /// Only RoleId and Info are updated; the entry stays attached to its original definition.
    /// </summary>
    public async Task<CrmShiftScheduleEntryDto> EditShiftScheduleEntry(CrmShiftScheduleEntryDto shiftScheduleEntry)
    {
        await using var dbContext = _dataContextProvider.Get();
        var entity = await dbContext.CrmShiftScheduleEntries
            .FirstOrDefaultAsync(x => x.Id == shiftScheduleEntry.Id);

        if (entity == null)
        {
            throw new ArgumentException("Shift schedule entry not found");
        }

        entity.RoleId = shiftScheduleEntry.RoleId;
        entity.Info = shiftScheduleEntry.Info;

        await dbContext.SaveChangesAsync();
        _crmChangedNotifier.ShiftScheduleChanged();
        
        var contract = new CrmShiftScheduleEntryDto
        {
            Id = entity.Id,
            CrmShiftDefinitionId = entity.CrmShiftDefinitionId,
            RoleId = entity.RoleId,
            Info = entity.Info
        };

        await _crmShiftScheduleSynchronizationService.PublishEditShiftScheduleEntryEvent(
            contract,
            entity.Id,
            entity.SiteId,
            entity.DateModified);
        
        return contract;
    }

    /// <summary>
    /// Follows the same save, notify, publish order as the other writes, and uses the current UTC
    /// time because no modification date exists after removal.
    /// </summary>
    public async Task DeleteShiftScheduleEntry(Guid shiftScheduleEntryId)
    {
        await using var dbContext = _dataContextProvider.Get();
        var entity = await dbContext.CrmShiftScheduleEntries
            .FirstOrDefaultAsync(x => x.Id == shiftScheduleEntryId);

        if (entity == null)
        {
            throw new ArgumentException("Shift schedule entry not found");
        }

        dbContext.CrmShiftScheduleEntries.Remove(entity);
        await dbContext.SaveChangesAsync();
        _crmChangedNotifier.ShiftScheduleChanged();
        await _crmShiftScheduleSynchronizationService.PublishDeleteShiftScheduleEntry(
            entity.Id,
            entity.SiteId,
            DateTime.UtcNow);
    }

    /// <summary>
    /// Makes the schedule's enabled roles match the requested list. It adds requested roles that
    /// belong to the schedule's department and are not yet linked, then removes links whose role is
    /// missing from the request. For example, with department roles {A,B}, links {B,C} and request
    /// {A,C}, A is added, B is removed and C is kept, because removal checks the full request
    /// rather than the department.
    /// </summary>
    public async Task<List<CrmShiftScheduleRoleDto>> UpdateRoles(Guid shiftScheduleId, List<CrmShiftScheduleRoleDto> roles)
    {
        await using var dbContext = _dataContextProvider.Get();
        var schedule = await dbContext.CrmShiftSchedules.FirstOrDefaultAsync(x => x.Id == shiftScheduleId);

        if (schedule == null)
        {
            throw new ArgumentException("Shift schedule not found");
        }

        var departmentId = schedule.DepartmentId;
        // Requested roles outside this department are ignored when adding.
        var rolesInDepartment = await dbContext.DepartmentStations
            .Where(n => n.Id == departmentId)
            .SelectMany(n => n.RoleDepartmentStations)
            .Select(n => n.Role)
            .Select(n => new CrmShiftScheduleRoleDto
            {
                Id = n.Id,
                Name = n.Name,
                Description = n.FullName
            })
            .ToListAsync();
        // Loaded once before both loops; links added in the first loop are not in this list, so
        // the removal loop only looks at links that existed before the call.
        var scheduleRoles = await dbContext.CrmShiftScheduleRoles
            .Where(x => x.CrmShiftScheduleId == shiftScheduleId)
            .ToListAsync();

        foreach (var role in roles)
        {
            if (rolesInDepartment.All(x => x.Id != role.Id))
            {
                continue;
            }

            var scheduleRole = scheduleRoles.FirstOrDefault(x => x.RoleId == role.Id);
            if (scheduleRole != null)
            {
                continue;
            }
            
            scheduleRole = new CrmShiftScheduleRole
            {
                CrmShiftScheduleId = shiftScheduleId,
                RoleId = role.Id
            };

            dbContext.CrmShiftScheduleRoles.Add(scheduleRole);
        }
        
        foreach (var role in scheduleRoles)
        {
            if (roles.All(x => x.Id != role.RoleId))
            {
                dbContext.CrmShiftScheduleRoles.Remove(role);
            }
        }

        // A single save applies all the adds and removes together.
        await dbContext.SaveChangesAsync();

        // Reloaded with Role included so the returned names and descriptions reflect the stored
        // state rather than the request.
        var updatedRoles = await dbContext.CrmShiftScheduleRoles
            .Include(n => n.Role)
            .Where(x => x.CrmShiftScheduleId == shiftScheduleId).ToListAsync();
        // The event carries the roles list exactly as it was passed in, including any that were
        // skipped as outside the department.
        await _crmShiftScheduleSynchronizationService.PublishUpdateRolesEvent(roles, shiftScheduleId, schedule.SiteId, DateTime.UtcNow);

        // Sorted by role name, with the same "??" and braced-id fallbacks that GetShiftSchedule
        // uses.
        return updatedRoles.OrderBy(q => q.Role.Name).Select(n => new CrmShiftScheduleRoleDto
        {
            Id = n.RoleId,
            Name = n.Role?.Name ?? "??",
            Description = n.Role?.FullName ?? $"{{{n.RoleId}}}"
        }).ToList();
    }

    /// <summary>
    /// Uses its own short-lived context and returns one department id per schedule of the mission,
    /// so duplicates are possible; the Contains filter in the caller is unaffected by them.
    /// </summary>
    private async Task<List<Guid>> GetDepartmentIdsForMission(Guid missionId)
    {
        await using var dbContext = _dataContextProvider.Get();
        return await dbContext.CrmShiftSchedules
            .Where(x => x.MissionId == missionId)
            .Select(x => x.DepartmentId)
            .ToListAsync();
    }
}
