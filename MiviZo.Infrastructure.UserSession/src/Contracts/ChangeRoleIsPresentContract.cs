/*
 * Request to mark a user present or absent in a role. All three ids are nullable.
 */
using System;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class ChangeRoleIsPresentContract
    {
        public Guid? RoleId { get; set; }
        public Guid? UserId { get; set; }
        public bool IsPresent { get; set; }
        public Guid? MissionId { get; set; }
    }
}
