/*
 * Holds one user's live status in one role. User, department and role are fixed at construction.
 * Readiness, presence, substitution, expected return date and resource can change afterwards.
 * ToContract flattens the status into a UserActiveRoleContract, CreateCopy clones it, and
 * CompareByValues tests all fields for equality. Together these let a copy taken earlier be
 * checked against the current object.
 */
using MiviZo.Infrastructure.UserSession.Contracts;
using Common.Enums.EntityEnums;
using System;

namespace MiviZo.Infrastructure.UserSession.Models
{
    public class UserActiveRoleStatus
    {
        public Guid UserId { get; }
        public Guid? DepartmentId { get; }
        public Guid RoleId { get; }
        public ReadinessTypeEnum Readiness { get; set; }
        public bool IsPresent { get; set; }
        public Guid? SubstitutionRoleId { get; set; }
        public DateTime? ExpectedReturnDate { get; set; }
        public Guid? ResourceId { get; set; }

        /// <summary>
        /// Only user, department, role and readiness are required. A status built with the defaults
        /// is present and has no substitution, return date or resource.
        /// </summary>
        public UserActiveRoleStatus(
            Guid userId,
            Guid? departmentId,
            Guid roleId,
            ReadinessTypeEnum readiness,
            bool isPresent = true,
            Guid? substitutionRoleId= null, 
            DateTime? expectedReturnDate=null,
            Guid? resourceId = null
        )
        { 
            UserId = userId;
            DepartmentId = departmentId;
            RoleId = roleId;
            Readiness = readiness;
            IsPresent = isPresent;
            SubstitutionRoleId = substitutionRoleId;
            ExpectedReturnDate = expectedReturnDate;
            ResourceId = resourceId;
        }

        public UserActiveRoleContract ToContract()
        {
            return new UserActiveRoleContract
            {
                UserId = UserId,
                DepartmentId = DepartmentId,
                RoleId = RoleId,
                Readiness = Readiness,
                IsPresent = IsPresent,
                ExpectedReturnDate = ExpectedReturnDate,
                SubstitutionRoleId = SubstitutionRoleId,
                ResourceId = ResourceId
            };
        }

        public UserActiveRoleStatus CreateCopy()
        {
            // Every property is a value type or a nullable value, so the copy shares no mutable
            // state with the original.
            return new UserActiveRoleStatus(UserId,DepartmentId, RoleId, Readiness, IsPresent,SubstitutionRoleId,ExpectedReturnDate, ResourceId);
        }

        /// <summary>
        /// Compares all eight properties, including ExpectedReturnDate. A null argument throws
        /// NullReferenceException on the first property access.
        /// </summary>
        public bool CompareByValues(UserActiveRoleStatus userActiveRoleStatus)
        {
            return
                UserId == userActiveRoleStatus.UserId &&
                DepartmentId == userActiveRoleStatus.DepartmentId &&
                RoleId == userActiveRoleStatus.RoleId &&
                Readiness == userActiveRoleStatus.Readiness &&
                IsPresent == userActiveRoleStatus.IsPresent &&
                SubstitutionRoleId == userActiveRoleStatus.SubstitutionRoleId &&
                ResourceId == userActiveRoleStatus.ResourceId &&
                ExpectedReturnDate == userActiveRoleStatus.ExpectedReturnDate;
        }
    }
}
