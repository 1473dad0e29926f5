/*
 * Flat, settable copy of one user's status in a role, as produced by
 * UserActiveRoleStatus.ToContract. Optional values are null when unset.
 */
using Common.Enums.EntityEnums;
using System;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class UserActiveRoleContract
    {
        public Guid UserId { get; set; }
        public Guid? DepartmentId { get; set; }
        public Guid RoleId { get; set; }
        public ReadinessTypeEnum Readiness { get; set; }
        public bool IsPresent { get; set; }
        public Guid? SubstitutionRoleId { get; set; }

        public DateTime? ExpectedReturnDate { get; set; }
        public Guid? ResourceId { get; set; }
    }
}
