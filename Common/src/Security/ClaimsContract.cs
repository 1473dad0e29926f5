/*
 * Property bags for the claims carried about a caller. BaseClaimsContract holds department,
 * resource, synchronization-client and agent fields. ClaimsContract adds user identity, current
 * role, role list and user type codes.
 */
using Common.Enums;
using System;
using System.Collections.Generic;

namespace Common.Security
{
    public class ClaimsContract : BaseClaimsContract
    {
        public Guid UserId { get; set; }

        public Guid? CurrentRoleId { get; set; }
        public string UserName { get; set; }

        public DateTime? CreateDate { get; set; }

        public IEnumerable<Guid> Roles { get; set; }
        
        /// <summary>
        /// Held as a plain int rather than an enum.
        /// </summary>
        public int TypeOfUser { get; set; }
        
        public int? AdministratorUserSubtype { get; set; }
    }

    public class BaseClaimsContract
    {
        public Guid? DepartmentStationId { get; set; }

        public Guid? ResourceId { get; set; }
        
        public string SynchronizationClientName { get; set; }

        public bool IsActiveDirectorySynchronizationClient { get; set; }

        public BraneMex.Enums.AgentTypeEnum? BranemexAgentType { get; set; }
        
        public string ConnectedServerName { get; set; }
    }
}
