/*
 * Builds the list of department and role receivers that can be addressed for a mission's messages.
 * The public GetDepartments first resolves which departments are visible: those shared through a
 * mission share configuration with a full or partial status, plus the mission's main department
 * and the caller's own department. If roles are requested, GetDepartmentRoles then collects role
 * receivers for each department according to its role filter and joins them with the role
 * configurations. Finally, departments whose parent is also visible are nested under that parent.
 * A department or role counts as online when a matching entry exists in the supplied active roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.Receivers;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal;

internal class MessageDepartmentReceiverSubservice(
    IRepository<DepartmentStation> departmentStationRepository,
    IRepository<Mission> missionRepository,
    DomainServices.Security.Roles.IRoleConfigurationManager roleConfigurationManager,
    IRepository<RoleDepartmentStation> roleDepartmentStationRepository,
    IRepository<MissionShareConfiguration> missionShareConfigurationRepository
): Interfaces.Messages.Internal.IMessageDepartmentReceiverSubservice
{
    /// <summary>
    /// Only these two statuses make a share configuration grant visibility; a configuration that
    /// MissionShareStatusEnumHelper maps to any other status is ignored.
    /// </summary>
    private static MissionShareStatusEnum[] validMissionShareStatuses =
        [
            MissionShareStatusEnum.FullyShared,
            MissionShareStatusEnum.PartlyShared
        ];
    
    /// <summary>
    /// The current user's department gets roleFilterForCurrentDepartment and every other department
    /// gets roleFilterForOtherDepartments. Required role ids are attached to the current
    /// department, and excluded ids are removed after that.
    /// </summary>
    public async Task<IEnumerable<Interfaces.Messages.Internal.IMessageReceiver>> GetDepartments(Guid currentUserDepartmentId, Guid missionId, IEnumerable<UserActiveRoleContract> allActiveRoles, RoleFilterEnum roleFilterForCurrentDepartment, RoleFilterEnum roleFilterForOtherDepartments, MessageReceiverTypeFilter messageReceiverTypeFilter, IEnumerable<Guid> idsOfRequiredRoles = null, IEnumerable<Guid> idsOfRolesToExclude = null)
    {
        var departments = await GetDepartments(currentUserDepartmentId, missionId, roleFilterForCurrentDepartment, roleFilterForOtherDepartments);
        
        IList<MessageRoleReceiverContract> roles;
        // Without the role filter, department nodes start with no role children, but child
        // departments are still nested below.
        if (messageReceiverTypeFilter.Roles)
        {
            roles = await GetDepartmentRoles(
                currentUserDepartmentId,
                departments, 
                allActiveRoles,
                idsOfRequiredRoles,
                idsOfRolesToExclude
            );
        }
        else
        {
            roles = new List<MessageRoleReceiverContract>();
        }

        var departmentIds = departments.Select(d => d.Id).ToHashSet();
        // Only stations that have a parent and are themselves visible are loaded, as a map from
        // child id to parent id.
        var departmentStations = await departmentStationRepository.GetMany(x =>
                x.ParentId.HasValue &&
                departmentIds.Contains(x.Id)
            )
            .Select(x => new
            {
                x.Id,
                x.ParentId
            })
            .ToDictionaryAsync(x => x.Id, x => x.ParentId);
        
        // Each node starts with its own roles sorted by name. It is Online when any active role
        // carries its department id, whether or not that role passed the role filters.
        var allDepartments = departments
            .ToDictionary(d => d.Id, d => new MessageDepartmentReceiverContract
            {
                Id = d.Id,
                Name = d.Name,
                Availability = allActiveRoles.Any(n => n.DepartmentId == d.Id) ? MessageReceiverAvailabilityEnum.Online : MessageReceiverAvailabilityEnum.Offline,
                Children = roles
                    .Where(x => x.DepartmentId == d.Id)
                    .OrderBy(x => x.Name)
                    .ToList<MessageReceiverContract>()
            });

        var childDepartmentIds = new HashSet<Guid>();
        // A child is nested only when its parent is also visible. Because nodes are shared
        // references, chains nest in any order. Example: A is parent of B and B is parent of C,
        // all visible. C goes into B's children and B goes into A's, so only A stays at the top
        // level. If A were not visible, B would remain a root holding C.
        foreach (var child in departmentStations
                     .Where(e => e.Value.HasValue && departmentIds.Contains(e.Value.Value)))
        {
            // Insert at index 0 places child departments ahead of the role entries, in reverse
            // order of enumeration.
            allDepartments[child.Value!.Value].Children.Insert(0, allDepartments[child.Key]);
            childDepartmentIds.Add(child.Key);
        }
        
        // Only roots are returned, sorted by name; nested departments are reachable through
        // Children.
        return allDepartments.Values
            .Where(d => !childDepartmentIds.Contains(d.Id))
            .OrderBy(x => x.Name);
    }

    private async Task<List<DepartmentDto>> GetDepartments(Guid currentUserDepartmentId, Guid missionId, RoleFilterEnum roleFilterForCurrentDepartment, RoleFilterEnum roleFilterForOtherDepartments)
    {
        // Apply ACL from MissionShareConfiguration
        var sharedDepartmentIds = await missionShareConfigurationRepository.GetMany(x =>
                    x.MissionId == missionId &&
                    x.DepartmentStationId.HasValue)
                .ToListAsync();

        // The share status is derived from HasFullAccess and OrganogramAreaId, and only the
        // configured statuses pass.
        var idsOfDepartments = sharedDepartmentIds.Where(x => validMissionShareStatuses.Contains(MissionShareStatusEnumHelper.GetShareStatus(x.HasFullAccess, x.OrganogramAreaId)))
            .Select(x => x.DepartmentStationId);
        sharedDepartmentIds = null;

        // Add main department of mission. This sometimes is not ACL but needed by Service responsible department
        var missionMainDepartment = await missionRepository.GetMany(x =>
                x.Id == missionId)
            .Select(x => x.MainDepartmentStationId)
            .FirstOrDefaultAsync();
        
        // Union drops duplicates, so a main or own department that is also shared appears once.
        // The own department is always requested so its role filter can apply.
        idsOfDepartments = idsOfDepartments.Union([missionMainDepartment, currentUserDepartmentId]);
        
        // Soft-deleted departments are excluded even when they are shared, the main department, or
        // the user's own.
        var departments = await departmentStationRepository.GetMany(x =>
            idsOfDepartments.Contains(x.Id) &&
            x.DeleteDate.HasValue == false
        )
        .Select(x => new DepartmentDto
        {
            Id = x.Id,
            Name = x.Name,
            Abbreviation = x.Abbreviation,
            RoleFilter = x.Id == currentUserDepartmentId ? roleFilterForCurrentDepartment : roleFilterForOtherDepartments
        })
        .ToListAsync();
        
        return departments;
    }

    private class DepartmentDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public RoleFilterEnum RoleFilter { get; set; }
    }
    
    /// <summary>
    /// Roles are gathered per filter mode. OnlineOrMailForwarding yields active roles plus offline
    /// roles with a valid outbox mail. All yields every non-deactivated, non-deleted role linked to
    /// the department. MailForwarding yields only offline roles with a valid outbox mail. Any other
    /// filter value adds nothing except required roles.
    /// </summary>
    private async Task<IList<MessageRoleReceiverContract>> GetDepartmentRoles(
        Guid currentUserDepartmentId,
        IEnumerable<DepartmentDto> departments,
        IEnumerable<UserActiveRoleContract> allActiveRoles,
        IEnumerable<Guid> idsOfRequiredRoles = null,
        IEnumerable<Guid> idsOfRolesToExclude = null)
    {
        if (idsOfRequiredRoles == null)
            idsOfRequiredRoles = Enumerable.Empty<Guid>();

        if (idsOfRolesToExclude == null)
            idsOfRolesToExclude = Enumerable.Empty<Guid>();
        
        var roles = new List<RoleDto>();

        var departmentDtos = departments.ToList();
        
        var idsOfDepartmentsWithOnlineRoleFilter = departmentDtos
            .Where(x => x.RoleFilter == RoleFilterEnum.OnlineOrMailForwarding)
            .Select(x => x.Id)
            .ToList();
            
        var allActiveRolesList = allActiveRoles.ToList();
        
        if (idsOfDepartmentsWithOnlineRoleFilter.Any())
        {
            var rolesToAdd = GetActiveRolesForDepartment(allActiveRolesList, idsOfDepartmentsWithOnlineRoleFilter);
            roles.AddRange(rolesToAdd);
        }

        var idsOfDepartmentsWithAllRoleFilter = departmentDtos
            .Where(x => x.RoleFilter == RoleFilterEnum.All)
            .Select(x => x.Id)
            .ToList();

        if (idsOfDepartmentsWithAllRoleFilter.Any())
        {
            roles.AddRange(await GetAllRolesForDepartment(idsOfDepartmentsWithAllRoleFilter));
        }
        
        var idsOfDepartmentsWithMailForwardingFilter = departmentDtos
            .Where(x => x.RoleFilter == RoleFilterEnum.OnlineOrMailForwarding || x.RoleFilter == RoleFilterEnum.MailForwarding)
            .Select(x => x.Id)
            .ToList();
        
        if (idsOfDepartmentsWithMailForwardingFilter.Any())
        {
            // A role counts as offline here when no active entry matches both its role id and its
            // department. It is kept only if its outbox mail is non-blank and passes
            // EmailHelper.IsEmail.
            roles.AddRange((await GetAllRolesForDepartment(idsOfDepartmentsWithMailForwardingFilter)).Where(x => allActiveRolesList.Any(a => a.RoleId == x.Id && a.DepartmentId == x.DepartmentId) == false &&
                !string.IsNullOrWhiteSpace(x.OutboxMail) && EmailHelper.IsEmail(x.OutboxMail)));
        }
        
        // Required roles are attached to the current user's department regardless of that
        // department's filter.
        roles.AddRange(idsOfRequiredRoles.Select(id => new RoleDto { Id = id, DepartmentId = currentUserDepartmentId }));
        
        // Exclusion runs after required roles are added, so an id in both lists is dropped.
        roles = roles.Where(r => idsOfRolesToExclude.Contains(r.Id) == false).ToList();
        
        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        
        // Distinct relies on RoleDto equality on role and department ids, so a role gathered by
        // several filters appears once. The join drops roles whose department is not in the list.
        // Roles without a configuration become null and are filtered out.
        return roles
            .Distinct()
            .Join(
                departmentDtos,
                role => role.DepartmentId,
                department => department.Id,
                (role, department) =>
                {
                    if (roleConfigurations.TryGetValue(role.Id, out var roleConfiguration))
                    {
                        return new MessageRoleReceiverContract
                        {
                            Id = role.Id,
                            DepartmentId = department.Id,
                            Availability = allActiveRolesList.Any(ar => ar.RoleId == role.Id && ar.DepartmentId == role.DepartmentId) 
                                ? MessageReceiverAvailabilityEnum.Online : MessageReceiverAvailabilityEnum.Offline,
                            Name = $"{department.Name}: {roleConfiguration.Name}",
                            DropdownName = $"{roleConfiguration.Name}: {roleConfiguration.ShortDescription}",
                            HasEmailForwardingDuringAbsence = !string.IsNullOrEmpty(roleConfiguration.OutboxEmail) && EmailHelper.IsEmail(roleConfiguration.OutboxEmail)
                        };
                    }
                    
                    return null;
                })
            .Where(x => x != null)
            .ToList();
    }

    /// <summary>
    /// Entries without a department id are skipped, which makes the later .Value access sound.
    /// </summary>
    private List<RoleDto> GetActiveRolesForDepartment(IEnumerable<UserActiveRoleContract> allActiveRoles, IEnumerable<Guid> idsOfDepartments)
    {
        return allActiveRoles
            .Where(r => r.DepartmentId.HasValue && idsOfDepartments.Contains(r.DepartmentId.Value))
            .Select(r => new RoleDto { Id = r.RoleId, DepartmentId = r.DepartmentId.Value })
            .Distinct()
            .ToList();
    }
    
    /// <summary>
    /// Equality and hash use only Id and DepartmentId and ignore OutboxMail. XOR-ing both hashes
    /// keeps equal instances hashing alike.
    /// </summary>
    private class RoleDto : IEquatable<RoleDto>
    {
        public Guid Id { get; set; }
        public Guid DepartmentId { get; set; }
        public string OutboxMail { get; set; }
        
        public bool Equals(RoleDto other)
        {
            if (Id == other.Id
                && DepartmentId == other.DepartmentId)
            {
                return true;
            }
            
            return false;
        }
        public override int GetHashCode()
        {
            int hashRoleId = Id.GetHashCode();
            
            int hashDepartmentId = DepartmentId.GetHashCode();
            
            return hashRoleId ^ hashDepartmentId;
        }
    }
    
    /// <summary>
    /// Deactivated or deleted roles are filtered in the query. OutboxMail is carried along for the
    /// mail forwarding check.
    /// </summary>
    private async Task<List<RoleDto>> GetAllRolesForDepartment(IEnumerable<Guid> idsOfDepartments)
    {
        var allRoles = await roleDepartmentStationRepository.GetAll()
            .Where(d => idsOfDepartments.Contains(d.DepartmentStationId) &&
                        !d.Role.Deactivated &&
                        !d.Role.DeleteDate.HasValue)
            .Select(d => new RoleDto
            {
                Id = d.RoleId,
                DepartmentId = d.DepartmentStationId,
                OutboxMail = d.Role.OutboxEmail
            })
            .ToListAsync();
        
        return allRoles;
    }
}
