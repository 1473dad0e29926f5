/*
 * Internal contract that asynchronously yields role IMessageReceiver entries from a
 * RoleFilterEnum, the active roles and the offline roles with e-mail forwarding during absence.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Enums;
using DomainServices.Contracts.Messages.Receivers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Messages.Internal
{
    internal interface IMessageRoleReceiverSubservice
    {
        /// <summary>
        /// The required-role and excluded-role id lists default to null when omitted.
        /// </summary>
        Task<IEnumerable<IMessageReceiver>> GetRoles(
            RoleFilterEnum roleFilter,
            IEnumerable<UserActiveRoleContract> allActiveRoles,
            IEnumerable<OfflineRoleWithEmailForwardingDuringAbsenceContract> offlineRolesWithEmailForwardingDuringAbsence,
            IEnumerable<Guid> idsOfRequiredRoles = null,
            IEnumerable<Guid> idsOfRolesToExclude = null);
    }
}
