using MiviZo.Infrastructure.UserSession.Contracts;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Roles;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Messages.ReceiversAndSenders;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Resources;
using DomainServices.Settings.Sites;

namespace DomainServices.Services.Messages.Internal
{
    internal partial class MessageReceiverSubservice
    {
        public async Task<IEnumerable<OfflineRoleWithEmailForwardingDuringAbsenceContract>> GetOfflineRolesWithEmailForwardingDuringAbsenceFromWorkplaceAbsences(IEnumerable<UserActiveRoleContract> allActiveRoles, IEnumerable<Guid> idsOfRolesToExclude = null, Guid? currentUserDepartmentId = null)
        {
            var idsOfAllActiveRoles = allActiveRoles.Select(ar => ar.RoleId).ToArray();
            // Only roles that are not marked as offline roles, are not active in the mission, and
            // have an undeleted absence with email forwarding are considered.
            var rolesWithEmailForwardingDuringAbsence = await _roleRepository.GetAll().Where(r => !r.IsOfflineRole).Where(r => !idsOfAllActiveRoles.Contains(r.Id)).Where(r => r.WorkplaceAbsences.Any(wa => !wa.IsDeleted && wa.IsEmailForwarding && (((wa.From.Value.Date == DateTime.Now.Date || wa.From.Value.Date <= DateTime.Now.Date) && !wa.To.HasValue || wa.To.Value <= DateTime.Now.Date))))
                .Select(r => new
                {
                    r.Id,
                    r.OutboxEmail,
                    r.MultiMissions.FirstOrDefault().MissionId,
                    Workplace = r.Department != null ? r.Department.Name : string.Empty,
                    r.DepartmentId,
                    r.Department.Organization,
                    WorkplaceAbsences = r.WorkplaceAbsences.Select(wa => new { wa.From, wa.To, wa.IsEmailForwarding, wa.IsDeleted })
                })
                .ToListAsync();

            var result = rolesWithEmailForwardingDuringAbsence.Select(r => new OfflineRoleWithEmailForwardingDuringAbsenceContract
            {
                RoleId = r.Id,
                OutboxEmail = r.OutboxEmail,
                Workplace = r.Workplace,
                Organization = r.Organization,
                DepartmentId = r.DepartmentId,
                MissionId = r.MissionId
            })
            .Where(r => EmailHelper.IsEmail(r.OutboxEmail))
            .ToList();

            return result;
        }
    }
}
