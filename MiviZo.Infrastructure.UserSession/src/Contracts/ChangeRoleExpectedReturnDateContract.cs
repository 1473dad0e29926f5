/*
 * Request naming one user's role and the new expected return date to set for it.
 */
using System;

namespace MiviZo.Infrastructure.UserSession.Contracts
{
    public class ChangeRoleExpectedReturnDateContract
    {
        public Guid RoleId { get; set; }

        public Guid UserId { get; set; }

        public DateTime ExpectedReturnDate { get; set; }
    }
}
