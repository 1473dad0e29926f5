/*
 * Carries the current user's identity for logging; it counts as valid only when UserId is set, and
 * RoleIds starts as an empty list rather than null.
 */
using System;
using System.Collections.Generic;

namespace Common.Logging
{
    public class LoggedUserInfo
    {
        public LoggedUserInfo()
        {
            RoleIds = new List<Guid>();
        }

        public bool IsValid => UserId.HasValue;

        public Guid? UserId { get; set; }

        public Guid? DepartmentId { get; set; }

        public List<Guid> RoleIds { get; set; }

        public Guid? SiteId { get; set; }

        public Guid? CurrentMissionId { get; set; }

        public Guid? CurrentRoleId { get; set; }
    }
}
