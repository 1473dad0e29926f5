/*
 * Request to assign a substitution role id to one user's role.
 */
using System;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class ChangeRoleSubstitutionContract
    {
        public Guid RoleId { get; set; }

        public Guid UserId { get; set; }

        public Guid RoleSubstitutionId { get; set; }
    }
}
