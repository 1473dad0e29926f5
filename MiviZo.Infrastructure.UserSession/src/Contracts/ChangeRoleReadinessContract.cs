/*
 * Request to set a user's readiness in one role to a ReadinessTypeEnum value.
 */
using Common.Enums.EntityEnums;
using System;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class ChangeRoleReadinessContract
    {
        public Guid RoleId { get; set; }
        
        public Guid UserId { get; set; }

        public ReadinessTypeEnum Readiness { get; set; }
    }
}
