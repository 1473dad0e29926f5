/*
 * Internal contract that asynchronously yields department IMessageReceiver entries for a mission,
 * based on the current user's department and all active roles.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Enums;
using DomainModel.Entitites.Messages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    internal interface IMessageDepartmentReceiverSubservice
    {
        /// <summary>
        /// Separate RoleFilterEnum values are passed for the current department and for other
        /// departments; both role-id lists default to null when omitted.
        /// </summary>
        Task<IEnumerable<IMessageReceiver>> GetDepartments(
            Guid currentUserDepartmentId,
            Guid missionId,
            IEnumerable<UserActiveRoleContract> allActiveRoles,
            RoleFilterEnum roleFilterForCurrentDepartment,
            RoleFilterEnum roleFilterForOtherDepartments,
            MessageReceiverTypeFilter messageReceiverTypeFilter,
            IEnumerable<Guid> idsOfRequiredRoles = null,
            IEnumerable<Guid> idsOfRolesToExclude = null);
    }
}
